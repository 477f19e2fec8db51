/* Stand-in for PPDDLL.dll, the native PPD library that PpdLib.cs imports (built with gcc as
 * libPPDDLL.so). It holds one current PPD document: the file's statements, and its paper sizes
 * (each *PageSize option with its *PaperDimension, in file order). Sizes can be added and
 * removed; writing keeps every other statement as read, drops the lines of removed sizes and
 * adds *PageSize, *PageRegion, *ImageableArea and *PaperDimension lines for new ones.
 * Strings: Mono passes Ansi strings as UTF-8 and Unicode ones as UTF-16 (2-byte units); the
 * file's text is in its *LanguageEncoding and is converted with iconv. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>
#include <iconv.h>
#include <locale.h>
#include <errno.h>

enum { K_OTHER, K_PAGESIZE, K_PAGEREGION, K_IMAGEABLE, K_PAPERDIM, K_COUNT };
static const char *kwNames[K_COUNT] = { "", "PageSize", "PageRegion", "ImageableArea", "PaperDimension" };
/* Error codes of GetLastError: each call that can fail records its own result. */
enum { E_OK, E_OPEN, E_INDEX, E_NOTFOUND, E_LASTSIZE, E_WRITE };

typedef struct { char key[256]; char tr[256]; /* UTF-8 */ double w, h; int isnew; } Size;
typedef struct { char *text; int kind; int isDefault; Size *size; } Stmt;

static Stmt *stmts; static int nStmts;
static Size **all; static int nAll;   /* every size of the document, removed ones too */
static Size **cur; static int nCur;   /* the current sizes, in order */
static char encoding[256], eol[3] = "\n";
static int color, lastError;

/* Numbers are read and written with '.' whatever the process's locale. */
static locale_t cLocale(void)
{
    static locale_t c;
    if (!c) c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    return c;
}

static const char *iconvName(void)
{
    static const char *map[][2] = { { "ISOLatin1", "ISO-8859-1" }, { "ISOLatin2", "ISO-8859-2" },
        { "ISOLatin5", "ISO-8859-9" }, { "WindowsANSI", "WINDOWS-1252" }, { "MacStandard", "MACINTOSH" },
        { "JIS83-RKSJ", "SHIFT_JIS" }, { "Unicode", "UTF-8" }, { "UTF-8", "UTF-8" } };
    for (size_t i = 0; i < sizeof map / sizeof map[0]; i++)
        if (!strcmp(encoding, map[i][0])) return map[i][1];
    return "ISO-8859-1";
}

static const char *utf16(void)
{
    uint16_t one = 1;
    return *(char *)&one ? "UTF-16LE" : "UTF-16BE";
}

/* Converts inLen bytes; an unconvertible character becomes '?'. Returns the bytes written
 * (at most outSize - unit) and ends the output with a NUL of unit bytes. */
static size_t conv(const char *to, const char *from, const char *in, size_t inLen, char *out, size_t outSize, size_t unit)
{
    char *o = out, *i = (char *)in;
    size_t oLeft = outSize - unit;
    iconv_t cd = iconv_open(to, from);
    if (cd != (iconv_t)-1) {
        while (inLen > 0 && iconv(cd, &i, &inLen, &o, &oLeft) == (size_t)-1 && errno != E2BIG && oLeft >= unit) {
            size_t step = strncmp(from, "UTF-16", 6) ? 1 : 2;
            do { i += step; inLen -= step; } while (inLen > 0 && !strcmp(from, "UTF-8") && (*i & 0xC0) == 0x80);
            uint16_t q = '?';
            if (unit == 1) *o = '?'; else memcpy(o, &q, 2);
            o += unit; oLeft -= unit;
        }
        iconv_close(cd);
    }
    memset(o, 0, unit);
    return o - out;
}

static void clearDocument(void)
{
    for (int i = 0; i < nStmts; i++) free(stmts[i].text);
    for (int i = 0; i < nAll; i++) free(all[i]);
    free(stmts); free(all); free(cur);
    stmts = NULL; all = cur = NULL; nStmts = nAll = nCur = 0;
    encoding[0] = 0; color = 0; strcpy(eol, "\n");
}

static Size *findKey(const char *key)
{
    for (int i = 0; i < nCur; i++)
        if (!strcmp(cur[i]->key, key)) return cur[i];
    return NULL;
}

static void appendSize(Size *s)
{
    all = realloc(all, (nAll + 1) * sizeof *all); all[nAll++] = s;
    cur = realloc(cur, (nCur + 1) * sizeof *cur); cur[nCur++] = s;
}

/* The main keyword of a statement ("*PageSize Letter/US Letter: ...") as a kind; sets isDefault
 * for "*DefaultPageSize: ...". */
static int kindOf(const char *t, int *isDefault)
{
    size_t n = strcspn(t + 1, " \t:\r\n");
    *isDefault = !strncmp(t + 1, "Default", 7);
    const char *k = t + 1 + (*isDefault ? 7 : 0);
    if (*isDefault) n -= 7;
    for (int i = 1; i < K_COUNT; i++)
        if (strlen(kwNames[i]) == n && !strncmp(k, kwNames[i], n)) return i;
    return K_OTHER;
}

/* The option keyword and raw translation of a size statement. */
static void optionOf(const char *t, char *key, char *tr)
{
    t += 1 + strcspn(t + 1, " \t:");
    t += strspn(t, " \t");
    size_t n = strcspn(t, "/:\r\n");
    snprintf(key, 256, "%.*s", (int)n, t);
    tr[0] = 0;
    if (t[n] == '/') {
        t += n + 1;
        n = strcspn(t, ":\r\n");
        snprintf(tr, 256, "%.*s", (int)n, t);
    }
}

/* The value after the colon, without spaces and quotes. */
static void valueOf(const char *t, char *out, size_t size)
{
    const char *v = strchr(t, ':');
    v = v ? v + 1 + strspn(v + 1, " \t\"") : "";
    size_t n = strcspn(v, "\"\r\n");
    while (n > 0 && (v[n - 1] == ' ' || v[n - 1] == '\t')) n--;
    snprintf(out, size, "%.*s", (int)n, v);
}

/* A translation string's <hex> parts become bytes, then the file's encoding becomes UTF-8. */
static void decodeTranslation(const char *raw, char *out)
{
    char bytes[256]; size_t n = 0; int hex = 0, hi = -1;
    for (const char *p = raw; *p && n < sizeof bytes - 1; p++) {
        if (*p == '<' && !hex) hex = 1;
        else if (*p == '>' && hex) hex = 0;
        else if (!hex) bytes[n++] = *p;
        else if (strchr("0123456789abcdefABCDEF", *p)) {
            int d = *p <= '9' ? *p - '0' : (*p | 0x20) - 'a' + 10;
            if (hi < 0) hi = d; else { bytes[n++] = (char)(hi * 16 + d); hi = -1; }
        }
    }
    conv("UTF-8", iconvName(), bytes, n, out, 256, 1);
}

static void loadDocument(const char *path)
{
    clearDocument();
    FILE *f = path && *path ? fopen(path, "rb") : NULL;
    if (!f) { lastError = E_OPEN; return; }
    char *buf = NULL; size_t len = 0, cap = 0, r;
    do {
        if (len + 4096 > cap) buf = realloc(buf, cap = cap * 2 + 4096);
        r = fread(buf + len, 1, cap - len - 1, f); len += r;
    } while (r > 0);
    fclose(f);
    buf[len] = 0;
    if (strstr(buf, "\r\n")) strcpy(eol, "\r\n");

    /* Statements: one line each, or up to the line that closes a quoted value, and its *End. */
    for (char *p = buf; p < buf + len; ) {
        char *start = p, *e = strchr(p, '\n');
        p = e ? e + 1 : buf + len;
        if (*start == '*' && start[1] != '%') {
            char *colon = memchr(start, ':', p - start), *q = colon ? memchr(colon, '"', p - colon) : NULL;
            if (q && !memchr(q + 1, '"', p - q - 1)) {
                char *close = strchr(p, '"');
                if (close) { e = strchr(close, '\n'); p = e ? e + 1 : buf + len; }
                if (!strncmp(p, "*End", 4)) { e = strchr(p, '\n'); p = e ? e + 1 : buf + len; }
            }
        }
        stmts = realloc(stmts, (nStmts + 1) * sizeof *stmts);
        Stmt *s = &stmts[nStmts++];
        s->text = strndup(start, p - start);
        s->kind = *start == '*' ? kindOf(start, &s->isDefault) : K_OTHER;
        s->size = NULL;
        if (!strncmp(start, "*LanguageEncoding:", 18)) valueOf(start, encoding, sizeof encoding);
        if (!strncmp(start, "*ColorDevice:", 13)) { char v[16]; valueOf(start, v, sizeof v); color = !strcmp(v, "True"); }
    }
    free(buf);

    char key[256], tr[256];
    for (int i = 0; i < nStmts; i++)
        if (stmts[i].kind == K_PAGESIZE && !stmts[i].isDefault) {
            optionOf(stmts[i].text, key, tr);
            if (findKey(key)) continue;
            Size *s = calloc(1, sizeof *s);
            strcpy(s->key, key);
            decodeTranslation(*tr ? tr : key, s->tr);
            s->w = -1;
            appendSize(s);
        }
    locale_t old = uselocale(cLocale());
    for (int i = 0; i < nStmts; i++)
        if (stmts[i].kind == K_PAPERDIM && !stmts[i].isDefault) {
            optionOf(stmts[i].text, key, tr);
            Size *s = findKey(key);
            char v[256], *end;
            valueOf(stmts[i].text, v, sizeof v);
            if (s) { s->w = strtod(v, &end); s->h = strtod(end, NULL); }
        }
    uselocale(old);
    /* A *PageSize without a *PaperDimension is no size: its lines stay as they are. */
    int n = 0;
    for (int i = 0; i < nCur; i++)
        if (cur[i]->w >= 0) cur[n++] = cur[i];
    nCur = n;
    for (int i = 0; i < nStmts; i++)
        if (stmts[i].kind != K_OTHER && !stmts[i].isDefault) {
            optionOf(stmts[i].text, key, tr);
            stmts[i].size = findKey(key);
        }
    lastError = E_OK;
}

static int isCurrent(const Size *s)
{
    for (int i = 0; i < nCur; i++)
        if (cur[i] == s) return 1;
    return 0;
}

/* Width and length as plain numbers: "612", "595.28". */
static void formatPoints(double v, char *out, size_t size)
{
    locale_t old = uselocale(cLocale());
    snprintf(out, size, "%.10g", v);
    uselocale(old);
}

/* The lines of a new size for one main keyword, in the file's encoding. */
static void writeNewSize(FILE *f, int kind, const Size *s)
{
    char w[64], h[64], tr[512], enc[512] = "", *o = enc;
    formatPoints(s->w, w, sizeof w); formatPoints(s->h, h, sizeof h);
    size_t n = conv(iconvName(), "UTF-8", s->tr, strlen(s->tr), tr, sizeof tr, 1);
    for (size_t i = 0; i < n && o < enc + sizeof enc - 5; i++) {
        unsigned char c = tr[i];
        if (c < 0x20 || strchr("<>:\"", c)) o += sprintf(o, "<%02X>", c); else *o++ = c;
    }
    *o = 0;
    fprintf(f, "*%s %s/%s: \"", kwNames[kind], s->key, enc);
    if (kind == K_PAGESIZE || kind == K_PAGEREGION) fprintf(f, "<</PageSize[%s %s]/ImagingBBox null>>setpagedevice", w, h);
    else if (kind == K_IMAGEABLE) fprintf(f, "0 0 %s %s", w, h);
    else fprintf(f, "%s %s", w, h);
    fprintf(f, "\"%s", eol);
}

void PPD_Interface_Close(void) { clearDocument(); }
void PPD_Interface_Init(const char *inFile) { loadDocument(inFile); }
void PPD_Interface_Open(const char *inFile) { loadDocument(inFile); }
int PPD_Interface_GetLastError(void) { return lastError; }
int PPD_Interface_ReportLastError(void) { return lastError; }
int PPD_Interface_GetNumOfPaperSizes(void) { return nCur; }
int PPD_Interface_SupportColor(void) { return color; }

void PPD_GetLangEncoding(char *outEncoding)
{
    snprintf(outEncoding, 1024, "%s", encoding);
}

void PPD_Interface_GetMediaSizes(uint32_t idx, char *outWidthPt, char *outLengthPt, char *outNameStr, uint16_t *outWNameStr,
                                 float *outWidthIn, float *outLengthIn, float *outWidthMM, float *outLengthMM)
{
    if (idx >= (uint32_t)nCur) {
        outWidthPt[0] = outLengthPt[0] = outNameStr[0] = 0; outWNameStr[0] = 0;
        lastError = E_INDEX;
        return;
    }
    Size *s = cur[idx];
    formatPoints(s->w, outWidthPt, 1024);
    formatPoints(s->h, outLengthPt, 1024);
    snprintf(outNameStr, 1024, "%s", s->key);
    conv(utf16(), "UTF-8", s->tr, strlen(s->tr), (char *)outWNameStr, 2048, 2);
    *outWidthIn = (float)(s->w / 72); *outLengthIn = (float)(s->h / 72);
    *outWidthMM = (float)(s->w * 25.4 / 72); *outLengthMM = (float)(s->h * 25.4 / 72);
    lastError = E_OK;
}

/* A new size goes at the end. Its option keyword is the name with the characters a keyword
 * cannot hold replaced by '_'; the name itself becomes the translation. */
void PPD_Interface_AddMediaSize(const char *inName, const char *inNameTranslation, int inWidth, int inHeight)
{
    Size *s = calloc(1, sizeof *s);
    snprintf(s->key, sizeof s->key, "%s", inName);
    for (char *k = s->key; *k; k++)
        if ((unsigned char)*k <= ' ' || (unsigned char)*k > '~' || *k == '/' || *k == ':') *k = '_';
    snprintf(s->tr, sizeof s->tr, "%s", inNameTranslation);
    s->w = inWidth; s->h = inHeight; s->isnew = 1;
    appendSize(s);
    lastError = E_OK;
}

void PPD_Interface_AddMediaSizeUniCharset(const uint16_t *inName, const uint16_t *inNameTranslation, int inWidth, int inHeight)
{
    char name[256], tr[256];
    size_t n = 0, t = 0;
    while (inName[n]) n++;
    while (inNameTranslation[t]) t++;
    conv("UTF-8", utf16(), (const char *)inName, n * 2, name, sizeof name, 1);
    conv("UTF-8", utf16(), (const char *)inNameTranslation, t * 2, tr, sizeof tr, 1);
    PPD_Interface_AddMediaSize(name, tr, inWidth, inHeight);
}

/* Removes the first size of that width and length in whole points (a size within a point of
 * them, so that both rounded and truncated values find it). The last size is never removed. */
void PPD_Interface_RemoveMediaSize(int inWidth, int inHeight)
{
    for (int i = 0; i < nCur; i++)
        if (fabs(cur[i]->w - inWidth) < 1 && fabs(cur[i]->h - inHeight) < 1) {
            if (nCur == 1) { lastError = E_LASTSIZE; return; }
            memmove(cur + i, cur + i + 1, (nCur - i - 1) * sizeof *cur);
            nCur--;
            lastError = E_OK;
            return;
        }
    lastError = E_NOTFOUND;
}

/* Writes the document with its changes. A *Default... statement whose size was removed names
 * the first size instead. The document stays loaded as it is. */
void PPD_Interface_WriteToFile(const char *inFile)
{
    FILE *f = inFile && *inFile ? fopen(inFile, "wb") : NULL;
    if (!f) { lastError = E_WRITE; return; }
    int last[K_COUNT] = { -1, -1, -1, -1, -1 };
    for (int i = 0; i < nStmts; i++)
        if (!stmts[i].isDefault) last[stmts[i].kind] = i;
    for (int i = 0; i < nStmts; i++) {
        Stmt *s = &stmts[i];
        char key[256];
        if (s->isDefault && s->kind != K_OTHER && nCur > 0) {
            valueOf(s->text, key, sizeof key);
            if (!findKey(key)) { fprintf(f, "*Default%s: %s%s", kwNames[s->kind], cur[0]->key, eol); continue; }
        }
        if (!s->size || isCurrent(s->size)) fputs(s->text, f);
        for (int k = 1; k < K_COUNT; k++)
            if (last[k] == i)
                for (int j = 0; j < nCur; j++)
                    if (cur[j]->isnew) writeNewSize(f, k, cur[j]);
    }
    lastError = fclose(f) == 0 ? E_OK : E_WRITE;
}
