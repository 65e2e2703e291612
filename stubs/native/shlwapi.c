/*
 * Stand-in for the Windows shell helper library (shlwapi.dll) on this machine: only
 * StrCmpLogicalW, as NaturalCompare calls it. Built by gcc into a shared library named shlwapi.dll
 * next to IxmeZo.Standard.dll. Strings are UTF-16 (CharSet.Unicode). Runs of digits compare by
 * their number ("2" < "10"), other characters by code, ASCII letters ignoring case.
 */
#include <stdint.h>

static int is_digit(uint16_t c) { return c >= '0' && c <= '9'; }

static uint16_t fold(uint16_t c) { return c >= 'A' && c <= 'Z' ? c + ('a' - 'A') : c; }

int StrCmpLogicalW(const uint16_t *x, const uint16_t *y)
{
    if (!x || !y) return x == y ? 0 : (x ? 1 : -1);
    while (*x && *y) {
        if (is_digit(*x) && is_digit(*y)) {
            while (*x == '0') x++;
            while (*y == '0') y++;
            const uint16_t *xs = x, *ys = y;
            while (is_digit(*x)) x++;
            while (is_digit(*y)) y++;
            long xl = x - xs, yl = y - ys;
            if (xl != yl) return xl < yl ? -1 : 1;
            for (long i = 0; i < xl; i++)
                if (xs[i] != ys[i]) return xs[i] < ys[i] ? -1 : 1;
            continue;
        }
        uint16_t a = fold(*x), b = fold(*y);
        if (a != b) return a < b ? -1 : 1;
        x++;
        y++;
    }
    return *x ? 1 : (*y ? -1 : 0);
}
