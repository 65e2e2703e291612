/*
 * Binary searches over a closed index range of a list already sorted by a selected key. Each
 * returns an index into the whole list when the key is present, or the bitwise complement of the
 * insertion point when it is absent, so a negative result means absent and ~result is the place to
 * insert. UpperBound finds the slot after the last equal key and LowerBound the first equal key.
 * Each has a key-selector form and an identity form that forwards to it.
 */
using System.Collections.Generic;

namespace IxmeZo;

/// <summary>
/// 二分查找实现, 泛型版本
/// </summary>
internal static class BinarySearchUtil
{
    /// <summary>
    /// 某个元素最后一次出现之后的位置
    /// </summary>
    /// <typeparam name="TSource">查找的集合的类型</typeparam>
    /// <typeparam name="TKey">关键字的类型</typeparam>
    /// <param name="data">查找的集合</param>
    /// <param name="left">闭区间的左端点</param>
    /// <param name="right">闭区间的右端点</param>
    /// <param name="keySelector">从Source中获取Key的方式</param>
    /// <param name="target">正在寻找对应key的Item</param>
    /// <param name="comparer">对比器</param>
    /// <returns>如果key确实存在就返回最后一个key之后的下标, 如果不存在就返回插入点按位取反的值</returns>
    public static int UpperBound<TSource, TKey>(IList<TSource> data, int left, int right, Func<TSource, TKey> keySelector, TKey target, IComparer<TKey> comparer = null)
    {
        // 如果没有给比较器
        comparer ??= Comparer<TKey>.Default;

        // Arguments are checked in order: null data, then null selector, then the range. An empty
        // list always fails the range check, because no right satisfies 0 <= right < 0.
        if (data == null)
            throw new ArgumentNullException(nameof(data));
        if (keySelector == null)
            throw new ArgumentNullException(nameof(keySelector));

        // left或者right出了索引范围
        // left > right
        if (left < 0 || right >= data.Count || left > right)
            throw new IndexOutOfRangeException("left or right is out of range");

        // Set on each step where the middle is not above the target. The last such middle ends at
        // left - 1, so after the loop this tells whether left - 1 holds the target.
        var existsTarget = false;
        while (left <= right)
        {
            // Halving the difference avoids the overflow that left + right could reach near
            // int.MaxValue.
            var middle = left + ((right - left) >> 1);
            var result = comparer.Compare(keySelector(data[middle]), target);

            if (result <= 0)
            {
                existsTarget = result == 0;
                left = middle + 1;
            }
            else
            {
                right = middle - 1;
            }
        }

        // 如果有target, 找到最右侧的target
        // 如果没有target, 为了方便创建元素, 返回~left是为了方便List.Insert
        if (!existsTarget)
            return ~left;

        // For keys [1,2,2,3] over 0..3 and target 2, the search visits index 1 (equal, left 2),
        // then 2 (equal, left 3), then 3 (greater, right 2), and returns 3. A found result can be
        // right + 1, one past the searched range. For target 5 on [1,3] it returns ~2, which is
        // -3.
        return left;
    }

    /// <summary>
    /// Uses the elements themselves as keys by passing an identity selector.
    /// </summary>
    public static int UpperBound<TSource>(IList<TSource> data, int left, int right, TSource target, IComparer<TSource> comparer = null) =>
        UpperBound(data, left, right, d => d, target, comparer);


    /// <summary>
    /// 某个元素第一次出现的位置
    /// </summary>
    /// <typeparam name="TSource">查找的集合的类型</typeparam>
    /// <typeparam name="TKey">关键字的类型</typeparam>
    /// <param name="data">查找的集合</param>
    /// <param name="left">闭区间的左端点</param>
    /// <param name="right">闭区间的右端点</param>
    /// <param name="keySelector">从Source中获取Key的方式</param>
    /// <param name="target">正在寻找对应key的Item</param>
    /// <param name="comparer">对比器</param>
    /// <returns>如果key确实存在就返回其下标, 如果不存在就返回插入点按位取反的值</returns>
    public static int LowerBound<TSource, TKey>(IList<TSource> data, int left, int right, 
        Func<TSource, TKey> keySelector, TKey target, IComparer<TKey> comparer = null)
    {
        // 如果没有给比较器
        comparer ??= Comparer<TKey>.Default;

        if (data == null)
            throw new ArgumentNullException(nameof(data));
        if (keySelector == null)
            throw new ArgumentNullException(nameof(keySelector));

        // left或者right出了索引范围
        // left > right
        if (left < 0 || right >= data.Count || left > right)
            throw new IndexOutOfRangeException("left or right is out of range");

        // Set on each step where the middle is at or above the target, so after the loop it tells
        // whether the element at left, the first one not below the target, equals it.
        var existsTarget = false;
        while (left <= right)
        {
            var middle = left + ((right - left) >> 1);
            var result = comparer.Compare(keySelector(data[middle]), target);

            // For keys [1,2,2,3] over 0..3 and target 2, index 1 is equal so right becomes 0,
            // index 0 is smaller so left becomes 1, and 1 is returned. Target 0 ends with left 0
            // and returns ~0, which is -1.
            if (result >= 0)
            {
                existsTarget = result == 0;
                right = middle - 1;
            }
            else
            {
                left = middle + 1;
            }
        }

        // 如果有target, 找到最左侧的target
        // 如果没有target, 为了方便创建元素, 返回~left是为了方便List.Insert
        if (!existsTarget)
            // 找到了第一个大于这个数的下标, 按位取反得到插入点
            return ~left;
        
        // 在数组中找到的话, 返回左边界的那个索引
        return left;
    }

    /// <summary>
    /// Identity-key form of LowerBound, with the elements themselves as keys.
    /// </summary>
    public static int LowerBound<TSource>(IList<TSource> data, int left, int right, TSource target, IComparer<TSource> comparer = null) => 
        LowerBound(data, left, right, d => d, target, comparer);
}
