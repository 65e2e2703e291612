/*
 * Unit tests for the helpers behind plot file names and paper fitting: GenericTokenParser
 * substitution, PlaceholderParser tokens and counter, MediaBounds revision and ordering, and
 * BinarySearchUtil bounds.
 */
using IxmeZo;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.PlottingServices;

public class RulesTests
{
    private class Handler : ITokenHandler
    {
        /// <summary>
        /// Echoes the token content and its default, or null when the token has no default.
        /// </summary>
        public string HandleToken(string content, string defaultValue) => $"<{content}|{defaultValue ?? "null"}>";
    }

    [Theory]
    [InlineData("a${x}b${y:z}c", "a<x|null>b<y|z>c")]
    [InlineData(@"\${x}-${y}", "${x}-<y|null>")]
    [InlineData("a${x", "a${x")]
    [InlineData("${x}:${y}", "<x|null>:<y|null>")]
    [InlineData("", "")]
    public void Tokens_are_replaced_unless_escaped_or_unclosed(string text, string expected)
    {
        Assert.Equal(expected, new GenericTokenParser("${", "}", ":", new Handler()).Parse(text));
    }

    [Fact]
    public void Placeholders_give_the_file_name_a_padded_counter_and_title_fields_with_defaults()
    {
        var (_, db) = Sample.Open();
        var title = db[0].Title;
        title["设计"] = "";
        // The counter starts at 7.
        var parser = new PlaceholderParser("drawing", 7);

        // ${###} pads the counter to three digits, giving 007.
        Assert.Equal("drawing-007-齿轮箱-无", parser.Parse("${filename}-${###}-${图样名称:x}-${设计:无}", title));
        Assert.Equal("8-", parser.Parse("${#}-${设计}", title));
        // Two parses each used the counter once: 7, then 8, leaving 9.
        Assert.Equal(9, parser.Counter);
        // Token names are case-sensitive; Filename is not filename.
        Assert.Throws<BadTokenException>(() => parser.Parse("${Filename}", title));
    }

    [Fact]
    public void Media_bounds_are_revised_and_ordered_landscape_first_then_by_size()
    {
        MediaBounds Bounds(double w, double h, double llx, double lly, double urx, double ury) => new MediaBounds
        {
            PageSize = new Point2d(w, h), LowerLeftPrintableArea = new Point2d(llx, lly), UpperRightPrintableArea = new Point2d(urx, ury),
        };

        var margins = Bounds(100, 100, 5, 5, 5, 5).Revise();
        // Upper-right margin 5 is taken from page size 100, giving 95.
        Assert.Equal(new Point2d(95, 95), margins.UpperRightPrintableArea);
        // Left and right margins 8 and 2 use up the whole width of 10.
        var reversed = Bounds(10, 100, 8, 0, 2, 100).Revise();
        Assert.Equal((new Point2d(0, 0), new Point2d(0, 100)), (reversed.LowerLeftPrintableArea, reversed.UpperRightPrintableArea));
        // Here the printable area comes out equal to the page size, 80 by 30.
        Assert.Equal(new Point2d(80, 30), Bounds(80, 30, 50, 20, 10, 10).GetPrintableArea());

        var a3Portrait = Bounds(297, 420, 0, 0, 297, 420);
        var a2Landscape = Bounds(594, 420, 0, 0, 594, 420);
        var a3Landscape = Bounds(420, 297, 0, 0, 420, 297);
        var square = Bounds(300, 300, 0, 0, 300, 300);
        var sorted = new[] { a3Portrait, a2Landscape, square, a3Landscape }.OrderBy(m => m, MediaBoundsComparer.Default);
        // Landscape comes first, smaller before larger (A3 before A2), then square, then portrait.
        Assert.Equal(new[] { a3Landscape, a2Landscape, square, a3Portrait }, sorted);
    }

    [Fact]
    public void Binary_search_bounds_find_the_first_and_past_the_last_or_the_inverted_insertion_point()
    {
        var data = new[] { 1, 3, 3, 3, 7 };

        // The high index is inclusive (4 is the last index); 3 first occurs at 1, and 4 is the
        // first index past the last 3.
        Assert.Equal((1, 4), (BinarySearchUtil.LowerBound(data, 0, 4, 3), BinarySearchUtil.UpperBound(data, 0, 4, 3)));
        // A missing value gives the bitwise complement of its insertion point, 4.
        Assert.Equal((~4, ~4), (BinarySearchUtil.LowerBound(data, 0, 4, 5), BinarySearchUtil.UpperBound(data, 0, 4, 5)));
        Assert.Equal(~2, BinarySearchUtil.LowerBound(data, 2, 4, 2));
        // The selector maps the elements to 10, 30, 30, 30, 70; past the last 70 is 5, the array
        // length.
        Assert.Equal(5, BinarySearchUtil.UpperBound(data, 0, 4, d => d * 10, 70));
        // A high index of 5 is outside the array, and a low above the high also throws.
        Assert.Throws<IndexOutOfRangeException>(() => BinarySearchUtil.LowerBound(data, 0, 5, 3));
        Assert.Throws<IndexOutOfRangeException>(() => BinarySearchUtil.UpperBound(data, 3, 2, 3));
    }
}
