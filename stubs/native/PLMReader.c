/*
 * Stand-in for the host's PLM reader module (PLMReader.grx), as PlatformInvoke declares it: it
 * hands on the PLM data in the file named by the environment setting PLM_READER_DATA (UTF-8 text).
 * Built by gcc into a shared library named PLMReader.grx next to IxmeZo.Common.dll.
 * plm_reader_create_buffer reads the data and returns its length in UTF-16 units (-1 when there is
 * no data), plm_reader_load_data copies it, NUL-terminated, into a buffer of maxSize units and
 * returns the units copied (-1 when it does not fit), plm_reader_release_buffer frees it.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static uint16_t *data;
static int length;

void plm_reader_release_buffer(void)
{
    free(data);
    data = NULL;
    length = 0;
}

int plm_reader_create_buffer(void)
{
    plm_reader_release_buffer();
    const char *path = getenv("PLM_READER_DATA");
    FILE *file = path ? fopen(path, "rb") : NULL;
    if (!file) return -1;
    fseek(file, 0, SEEK_END);
    long size = ftell(file);
    fseek(file, 0, SEEK_SET);
    unsigned char *bytes = malloc(size + 1);
    size = (long)fread(bytes, 1, size, file);
    fclose(file);
    data = malloc((size + 1) * sizeof(uint16_t));
    for (long i = 0; i < size;) {
        uint32_t c = bytes[i++];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- > 0 && i < size) c = (c << 6) | (bytes[i++] & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            data[length++] = (uint16_t)(0xD800 + (c >> 10));
            data[length++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        } else {
            data[length++] = (uint16_t)c;
        }
    }
    free(bytes);
    return length;
}

int plm_reader_load_data(uint16_t *buffer, int maxSize)
{
    if (!data || !buffer || maxSize <= length) return -1;
    memcpy(buffer, data, length * sizeof(uint16_t));
    buffer[length] = 0;
    return length;
}
