/* HSDAQ stand-in: the data logger, log files and the unit's SD card (the folder HSDAQ_SD).
 * The logger starts the AI scan and writes every sample it collects to a new file, named after
 * the last IP octet and the start time (0001_2026_12_14_09_30_05 for 127.0.0.1), .bin (type 0) or
 * .log (type 1, text).  A file holds the scan settings, the model name, the calibration table,
 * the start date and time, then the raw codes. */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include "hsdaq.h"

#define BIN_MAGIC "HSDAQLOG"
#define TEXT_MAGIC "HSDAQ LOG"
#define LOG_VERSION 1
#define CAL_ENTRIES (AI_CHANNELS * AI_GAINS)

extern const char MODEL[];

/* the header of a .bin file, little-endian */
typedef struct {
    char magic[8];
    uint32_t version;
    int16_t ch, gain, trigmode, transmethod, syncmode, reserved;
    int32_t rate;
    char model[16];
    uint16_t gains[CAL_ENTRIES];
    int16_t offsets[CAL_ENTRIES];
    char date[16], time[16];
} bin_header_t;
_Static_assert(sizeof(bin_header_t) == 140, "the .bin header has no padding");

struct logfile {
    int kind;                       /* OBJ_LOGFILE */
    char path[1024];
    int type;
    uint32_t size;
    bin_header_t h;
    uint32_t count;
    uint16_t *codes;
};

static const char *extension(int type)
{
    return type == 0 ? ".bin" : ".log";
}

static void write_header(FILE *f, int type, const bin_header_t *h)
{
    if (type == 0) {
        fwrite(h, sizeof *h, 1, f);
        return;
    }
    fprintf(f, "%s\nVersion=%u\nModel=%s\nChannels=%d\nGain=%d\nTriggerMode=%d\nSampleRate=%d\n"
               "DataTransMethod=%d\nSyncMode=%d\nDate=%s\nTime=%s\n",
            TEXT_MAGIC, h->version, h->model, h->ch, h->gain, h->trigmode, h->rate, h->transmethod,
            h->syncmode, h->date, h->time);
    for (int i = 0; i < CAL_ENTRIES; i++)
        fprintf(f, "Cal=%d,%d,%u,%d\n", i / AI_GAINS, i % AI_GAINS, h->gains[i], h->offsets[i]);
    fprintf(f, "Data\n");
}

static void write_codes(FILE *f, int type, const uint16_t *codes, uint32_t n)
{
    if (type == 0) fwrite(codes, sizeof *codes, n, f);
    else for (uint32_t i = 0; i < n; i++) fprintf(f, "%u\n", codes[i]);
}

/* called by the scan for each sample it collects while the logger runs */
void log_write(unit_t *u, const uint16_t *codes, uint32_t n)
{
    write_codes(u->log, u->log_type, codes, n);
}

void log_close(unit_t *u)
{
    if (u->log) fclose(u->log);
    u->log = NULL;
}

int HS_StartLoggerW(void *h, const uint16_t *folder_w, int interval, int filetype)
{
    char folder[1024], path[1200];
    wide_to_utf8(folder_w, folder, sizeof folder);
    unit_t *u = find_unit(h);
    if (!u) return 0;
    scan_stop(u);                   /* a running scan ends before the new file opens */
    pthread_mutex_lock(&g_lock);
    struct stat st;
    int ok = 1;
    if ((filetype != 0 && filetype != 1) || stat(folder, &st) != 0 || !S_ISDIR(st.st_mode))
        ok = fail(HS_ERR_INVALID_PARAMETER);
    if (ok) {
        log_close(u);
        time_t now = time(NULL);
        struct tm tm;
        localtime_r(&now, &tm);
        bin_header_t hd = { BIN_MAGIC, LOG_VERSION, (int16_t)u->chcnt, (int16_t)u->gain, (int16_t)u->trigmode,
                            (int16_t)u->transmethod, (int16_t)u->autorun, 0, u->rate, "", { 0 }, { 0 }, "", "" };
        snprintf(hd.model, sizeof hd.model, "%s", MODEL);
        for (int i = 0; i < CAL_ENTRIES; i++) cal_table(i / AI_GAINS, i % AI_GAINS, &hd.gains[i], &hd.offsets[i]);
        strftime(hd.date, sizeof hd.date, "%Y/%m/%d", &tm);
        strftime(hd.time, sizeof hd.time, "%H:%M:%S", &tm);
        char name[64];
        snprintf(name, sizeof name, "%04d_%04d_%02d_%02d_%02d_%02d_%02d", u->last_octet, tm.tm_year + 1900,
                 tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec);
        snprintf(path, sizeof path, "%s/%s%s", folder, name, extension(filetype));
        for (int n = 2; stat(path, &st) == 0; n++)
            snprintf(path, sizeof path, "%s/%s_%d%s", folder, name, n, extension(filetype));
        u->log = fopen(path, "wb");
        if (!u->log) ok = fail(HS_ERR_INVALID_PARAMETER);
        else {
            u->log_type = filetype;
            write_header(u->log, filetype, &hd);
            fflush(u->log);
        }
    }
    pthread_mutex_unlock(&g_lock);
    return ok && scan_start(u);
}

int HS_StopLogger(void *h)
{
    unit_t *u = find_unit(h);
    if (!u) return 0;
    scan_stop(u);
    pthread_mutex_lock(&g_lock);
    log_close(u);
    pthread_mutex_unlock(&g_lock);
    return 1;
}

/* ---- reading log files ---- */

static int parse_text(logfile_t *lf, char *text)
{
    bin_header_t *h = &lf->h;
    char *line = strtok(text, "\n");
    if (!line || strcmp(line, TEXT_MAGIC) != 0) return 0;
    int cal = 0, data = 0;
    uint32_t cap = 0;
    while ((line = strtok(NULL, "\n"))) {
        int a, b, c, d;
        if (data) {
            if (lf->count == cap) {
                cap = cap ? cap * 2 : 4096;
                uint16_t *more = realloc(lf->codes, sizeof *more * cap);
                if (!more) return 0;
                lf->codes = more;
            }
            lf->codes[lf->count++] = (uint16_t)strtoul(line, NULL, 10);
        } else if (strcmp(line, "Data") == 0) data = 1;
        else if (sscanf(line, "Version=%u", &h->version) == 1) {}
        else if (sscanf(line, "Model=%15s", h->model) == 1) {}
        else if (sscanf(line, "Channels=%d", &a) == 1) h->ch = (int16_t)a;
        else if (sscanf(line, "Gain=%d", &a) == 1) h->gain = (int16_t)a;
        else if (sscanf(line, "TriggerMode=%d", &a) == 1) h->trigmode = (int16_t)a;
        else if (sscanf(line, "SampleRate=%d", &a) == 1) h->rate = a;
        else if (sscanf(line, "DataTransMethod=%d", &a) == 1) h->transmethod = (int16_t)a;
        else if (sscanf(line, "SyncMode=%d", &a) == 1) h->syncmode = (int16_t)a;
        else if (sscanf(line, "Date=%15s", h->date) == 1) {}
        else if (sscanf(line, "Time=%15s", h->time) == 1) {}
        else if (sscanf(line, "Cal=%d,%d,%d,%d", &a, &b, &c, &d) == 4 && a >= 0 && a < AI_CHANNELS && b >= 0 && b < AI_GAINS) {
            h->gains[a * AI_GAINS + b] = (uint16_t)c;
            h->offsets[a * AI_GAINS + b] = (int16_t)d;
            cal++;
        }
    }
    return data && cal == CAL_ENTRIES;
}

/* Reads a whole log file; NULL for what is not one. */
static logfile_t *load(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    struct stat st;
    char *bytes = NULL;
    logfile_t *lf = calloc(1, sizeof *lf);
    int ok = lf && fstat(fileno(f), &st) == 0 && S_ISREG(st.st_mode) && (bytes = malloc((size_t)st.st_size + 1));
    ok = ok && fread(bytes, 1, (size_t)st.st_size, f) == (size_t)st.st_size;
    fclose(f);
    if (ok) {
        bytes[st.st_size] = 0;
        lf->kind = OBJ_LOGFILE;
        lf->size = (uint32_t)st.st_size;
        snprintf(lf->path, sizeof lf->path, "%s", path);
        if ((size_t)st.st_size >= sizeof lf->h && memcmp(bytes, BIN_MAGIC, 8) == 0) {
            lf->type = 0;
            memcpy(&lf->h, bytes, sizeof lf->h);
            lf->count = (uint32_t)(((size_t)st.st_size - sizeof lf->h) / 2);
            lf->codes = malloc(sizeof *lf->codes * (lf->count ? lf->count : 1));
            ok = lf->codes != NULL;
            if (ok) memcpy(lf->codes, bytes + sizeof lf->h, sizeof *lf->codes * lf->count);
        } else {
            lf->type = 1;
            ok = parse_text(lf, bytes);
        }
        ok = ok && lf->h.ch >= 1 && lf->h.ch <= AI_CHANNELS && lf->h.gain >= 0 && lf->h.gain < AI_GAINS;
    }
    free(bytes);
    if (!ok && lf) { free(lf->codes); free(lf); lf = NULL; }
    return lf;
}

static void unload(logfile_t *lf)
{
    if (lf) free(lf->codes);
    free(lf);
}

static void *open_file(const char *path)
{
    logfile_t *lf = load(path);
    if (!lf) { fail(HS_ERR_INVALID_PARAMETER); return NULL; }
    pthread_mutex_lock(&g_lock);
    void *h = add_object(lf);
    pthread_mutex_unlock(&g_lock);
    if (!h) { unload(lf); fail(HS_ERR_MEMORY_ALLOCATED); }
    return h;
}

/* The log files of one type in a folder, in name order. */
typedef struct { char **paths; int count; } listing_t;

static void free_listing(listing_t *l)
{
    for (int i = 0; i < l->count; i++) free(l->paths[i]);
    free(l->paths);
    l->paths = NULL;
    l->count = 0;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

static listing_t list_folder(const char *folder, int type)
{
    listing_t l = { NULL, 0 };
    struct dirent **names;
    int n = folder[0] ? scandir(folder, &names, NULL, by_name) : -1;
    if (n < 0) return l;
    l.paths = calloc((size_t)n + 1, sizeof *l.paths);
    for (int i = 0; i < n; i++) {
        const char *name = names[i]->d_name;
        size_t len = strlen(name);
        int match = len > 4 && (type < 0 ? strcmp(name + len - 4, ".bin") == 0 || strcmp(name + len - 4, ".log") == 0
                                          : strcmp(name + len - 4, extension(type)) == 0);
        if (match && l.paths && asprintf(&l.paths[l.count], "%s/%s", folder, name) > 0) l.count++;
        free(names[i]);
    }
    free(names);
    return l;
}

static listing_t g_listing;

int HS_GetAllLogFilesW(const uint16_t *folder_w, int type)
{
    char folder[1024];
    wide_to_utf8(folder_w, folder, sizeof folder);
    pthread_mutex_lock(&g_lock);
    free_listing(&g_listing);
    g_listing = list_folder(folder, type);
    int n = g_listing.count;
    pthread_mutex_unlock(&g_lock);
    return n;
}

void *HS_LogFile_Open_byIndexW(int index, uint8_t *path_out)
{
    char path[1200] = "";
    pthread_mutex_lock(&g_lock);
    if (index >= 0 && index < g_listing.count) snprintf(path, sizeof path, "%s", g_listing.paths[index]);
    pthread_mutex_unlock(&g_lock);
    if (!path[0]) { fail(HS_ERR_INVALID_PARAMETER); return NULL; }
    void *h = open_file(path);
    if (h && path_out) {
        uint16_t wide[250] = { 0 };
        utf8_to_wide(path, wide, 250);
        memcpy(path_out, wide, sizeof wide);
    }
    return h;
}

void *HS_LogFile_OpenW(const uint16_t *path_w)
{
    char path[1024];
    wide_to_utf8(path_w, path, sizeof path);
    return open_file(path);
}

int HS_LogFile_Close(void *h)
{
    pthread_mutex_lock(&g_lock);
    logfile_t *lf = find_object(h, OBJ_LOGFILE);
    if (lf) remove_object(h);
    pthread_mutex_unlock(&g_lock);
    if (!lf) return fail(HS_ERR_INVALID_HANDLE_VALUE);
    unload(lf);
    return 1;
}

int logfile_table(void *h, const uint16_t **gains, const int16_t **offsets)
{
    logfile_t *lf = find_object(h, OBJ_LOGFILE);
    if (!lf) return 0;
    *gains = lf->h.gains;
    *offsets = lf->h.offsets;
    return 1;
}

#define BEGIN_FILE(h) pthread_mutex_lock(&g_lock); logfile_t *lf = find_object(h, OBJ_LOGFILE); int ok = lf != NULL; \
    if (!ok) fail(HS_ERR_INVALID_HANDLE_VALUE); else {
#define END_FILE } pthread_mutex_unlock(&g_lock); return ok;

int HS_GetLogFileInfo(void *h, uint8_t *name, uint32_t *size, int *type, int *version)
{
    BEGIN_FILE(h)
    memset(name, 0, 20);
    memcpy(name, lf->h.model, strnlen(lf->h.model, sizeof lf->h.model - 1));
    *size = lf->size;
    *type = lf->type;
    *version = (int)lf->h.version;
    END_FILE
}

int HS_GetLogFile_AIScanConfigInfo(void *h, short *ch, short *gain, short *trigmode, int *rate, short *transmethod, short *syncmode)
{
    BEGIN_FILE(h)
    *ch = lf->h.ch; *gain = lf->h.gain; *trigmode = lf->h.trigmode; *rate = lf->h.rate;
    *transmethod = lf->h.transmethod; *syncmode = lf->h.syncmode;
    END_FILE
}

int HS_GetLogFile_GainOffset(void *h, int ch, int gain, uint16_t *gainval, int16_t *offset)
{
    BEGIN_FILE(h)
    if (ch < 0 || ch >= AI_CHANNELS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (gain < 0 || gain >= AI_GAINS) ok = fail(HS_ERR_IO_GAIN);
    else { *gainval = lf->h.gains[ch * AI_GAINS + gain]; *offset = lf->h.offsets[ch * AI_GAINS + gain]; }
    END_FILE
}

int HS_GetLogFile_AIScanSampleInfo(void *h, uint32_t *count, char *date, char *time_of_day)
{
    BEGIN_FILE(h)
    *count = lf->count;
    snprintf(date, 64, "%s", lf->h.date);
    snprintf(time_of_day, 64, "%s", lf->h.time);
    END_FILE
}

static uint32_t file_data(void *h, int start, uint32_t n, float *volts, int32_t *codes)
{
    uint32_t got = 0;
    pthread_mutex_lock(&g_lock);
    logfile_t *lf = find_object(h, OBJ_LOGFILE);
    if (!lf) fail(HS_ERR_INVALID_HANDLE_VALUE);
    else if (start >= 0 && (uint32_t)start < lf->count) {
        got = lf->count - (uint32_t)start < n ? lf->count - (uint32_t)start : n;
        for (uint32_t i = 0; i < got; i++) {
            uint32_t k = (uint32_t)start + i;
            if (codes) codes[i] = lf->codes[k];
            if (volts) volts[i] = (float)raw_to_volts(lf->h.gains, lf->h.offsets, (int)(k % (uint32_t)lf->h.ch), lf->h.gain, lf->codes[k]);
        }
    }
    pthread_mutex_unlock(&g_lock);
    return got;
}

uint32_t HS_GetLogFile_AIData(void *h, int start, uint32_t n, float *volts)
{
    return file_data(h, start, n, volts, NULL);
}

uint32_t HS_GetLogFile_AIDataHex(void *h, int start, uint32_t n, int32_t *codes)
{
    return file_data(h, start, n, NULL, codes);
}

/* ---- the SD card: the log files in HSDAQ_SD, in name order ---- */

static logfile_t *sd_file(void *h, uint32_t index)
{
    pthread_mutex_lock(&g_lock);
    unit_t *u = find_unit(h);
    listing_t l = u ? list_folder(u->sd, -1) : (listing_t){ NULL, 0 };
    pthread_mutex_unlock(&g_lock);
    logfile_t *lf = u && index < (uint32_t)l.count ? load(l.paths[index]) : NULL;
    if (u && !lf) fail(HS_ERR_INVALID_PARAMETER);
    free_listing(&l);
    return lf;
}

int HS_GetSDAllLogFiles(void *h, uint32_t *count)
{
    pthread_mutex_lock(&g_lock);
    unit_t *u = find_unit(h);
    if (u) {
        listing_t l = list_folder(u->sd, -1);
        *count = (uint32_t)l.count;
        free_listing(&l);
    }
    pthread_mutex_unlock(&g_lock);
    return u != NULL;
}

int HS_GetSDLogFile_Info(void *h, uint32_t index, uint32_t *size, uint32_t *count, char *date_time)
{
    logfile_t *lf = sd_file(h, index);
    if (!lf) return 0;
    *size = lf->size;
    *count = lf->count;
    snprintf(date_time, 64, "%s %s", lf->h.date, lf->h.time);
    unload(lf);
    return 1;
}

/* Copies an SD-card file into a folder in the asked type, deleting it from the card if asked. */
int HS_DownloadSDFileW(void *h, uint32_t index, uint32_t delete_it, const uint16_t *folder_w, int type)
{
    char folder[1024], path[1400];
    wide_to_utf8(folder_w, folder, sizeof folder);
    if (type != 0 && type != 1) return fail(HS_ERR_INVALID_PARAMETER);
    logfile_t *lf = sd_file(h, index);
    if (!lf) return 0;
    const char *name = strrchr(lf->path, '/') + 1;
    snprintf(path, sizeof path, "%s/%.*s%s", folder, (int)(strlen(name) - 4), name, extension(type));
    FILE *f = fopen(path, "wb");
    int ok = f != NULL;
    if (ok) {
        write_header(f, type, &lf->h);
        write_codes(f, type, lf->codes, lf->count);
        ok = fclose(f) == 0;
    }
    if (ok && delete_it) ok = remove(lf->path) == 0;
    unload(lf);
    return ok || fail(HS_ERR_INVALID_PARAMETER);
}
