/*
 * Stand-in for the host's native serial-number module (MxbAndXuHao.grx), as PlatformInvoke
 * declares it. Built by gcc into a shared library named MxbAndXuHao.grx next to IxmeZo.Common.dll.
 * Strings are UTF-16 (CharSet.Unicode). Serial-number entities are kept in memory per database (the
 * database's native pointer), each as a JSON object:
 *   {"Handle":n,"Type":t,"Content":"..","Scale":s,"StartPoint":[x,y,z],"EndPoint":[x,y,z],
 *    "Prefix":"..","Suffix":"..","ArrowStyle":"..","ArrowSize":a,"ArrowColorIndex":c}
 * CreateXHEntity2 takes such an object without its Handle. The query buffer is the JSON array of a
 * database's entities, oldest first.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double x, y, z; } Point3d;
typedef struct { int64_t value; } Handle;
typedef struct { uint16_t *text; int length, capacity; } Text;
typedef struct { void *database; int64_t handle; Text json; } Entity;

static Entity *entities;
static int count, capacity;
static int64_t last_handle = 0x7000;
static Text query;

static void put(Text *t, uint16_t c)
{
    if (t->length + 1 >= t->capacity) {
        t->capacity = t->capacity ? t->capacity * 2 : 256;
        t->text = realloc(t->text, t->capacity * sizeof(uint16_t));
    }
    t->text[t->length++] = c;
    t->text[t->length] = 0;
}

static void put_ascii(Text *t, const char *s)
{
    while (*s) put(t, (unsigned char)*s++);
}

static void put_number(Text *t, const char *name, double value)
{
    char number[64];
    snprintf(number, sizeof number, "\"%s\":%.17g,", name, value);
    put_ascii(t, number);
}

static void put_string(Text *t, const char *name, const uint16_t *s)
{
    put_ascii(t, "\"");
    put_ascii(t, name);
    put_ascii(t, "\":\"");
    for (; s && *s; s++) {
        if (*s == '"' || *s == '\\') put(t, '\\');
        if (*s < 0x20) {
            char escaped[8];
            snprintf(escaped, sizeof escaped, "\\u%04x", *s);
            put_ascii(t, escaped);
        } else {
            put(t, *s);
        }
    }
    put_ascii(t, "\",");
}

static void put_point(Text *t, const char *name, Point3d p)
{
    char point[128];
    snprintf(point, sizeof point, "\"%s\":[%.17g,%.17g,%.17g],", name, p.x, p.y, p.z);
    put_ascii(t, point);
}

/* Starts a new entity's object with its handle; the caller adds the fields and closes it. */
static Entity *add_entity(void *database)
{
    if (count == capacity) {
        capacity = capacity ? capacity * 2 : 16;
        entities = realloc(entities, capacity * sizeof(Entity));
    }
    Entity *e = &entities[count++];
    memset(e, 0, sizeof *e);
    e->database = database;
    e->handle = ++last_handle;
    put(&e->json, '{');
    put_number(&e->json, "Handle", (double)e->handle);
    return e;
}

Handle CreateXHEntity(int type, const uint16_t *content, double scale, Point3d startPoint, Point3d endPoint,
                      const uint16_t *prefix, const uint16_t *suffix, const uint16_t *arrowStyle,
                      double arrowSize, int arrowColorIndex, void *database)
{
    Entity *e = add_entity(database);
    Text *t = &e->json;
    put_number(t, "Type", type);
    put_string(t, "Content", content);
    put_number(t, "Scale", scale);
    put_point(t, "StartPoint", startPoint);
    put_point(t, "EndPoint", endPoint);
    put_string(t, "Prefix", prefix);
    put_string(t, "Suffix", suffix);
    put_string(t, "ArrowStyle", arrowStyle);
    put_number(t, "ArrowSize", arrowSize);
    put_number(t, "ArrowColorIndex", arrowColorIndex);
    t->text[t->length - 1] = '}';
    Handle h = { e->handle };
    return h;
}

/* Handle 0 when the information is not a JSON object. */
Handle CreateXHEntity2(const uint16_t *information, void *database)
{
    Handle h = { 0 };
    while (information && (*information == ' ' || *information == '\t' || *information == '\r' || *information == '\n'))
        information++;
    if (!information || *information != '{') return h;
    Entity *e = add_entity(database);
    for (information++; *information; information++) put(&e->json, *information);
    h.value = e->handle;
    return h;
}

int RemoveXH(Handle handle, void *database)
{
    for (int i = 0; i < count; i++) {
        if (entities[i].database != database || entities[i].handle != handle.value) continue;
        free(entities[i].json.text);
        memmove(&entities[i], &entities[i + 1], (count - i - 1) * sizeof(Entity));
        count--;
        return 1;
    }
    return 0;
}

void ReleaseXHQueryBuffer(void)
{
    free(query.text);
    memset(&query, 0, sizeof query);
}

/* Returns the query's length in UTF-16 units, without the terminating NUL. */
int CreateXHQueryBuffer(void *database)
{
    ReleaseXHQueryBuffer();
    put(&query, '[');
    for (int i = 0; i < count; i++) {
        if (entities[i].database != database) continue;
        if (query.length > 1) put(&query, ',');
        for (int j = 0; j < entities[i].json.length; j++) put(&query, entities[i].json.text[j]);
    }
    put(&query, ']');
    return query.length;
}

/* False when there is no query or it does not fit in maxSize units with its NUL. */
int GetXHQueryInfo(uint16_t *buffer, int maxSize)
{
    if (!query.text || !buffer || maxSize <= query.length) return 0;
    memcpy(buffer, query.text, (query.length + 1) * sizeof(uint16_t));
    return 1;
}
