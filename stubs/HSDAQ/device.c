/* HSDAQ stand-in: handles, connecting, device information and the last error.
 * The simulated unit answers for loopback addresses only (127.x.x.x). */
#define _GNU_SOURCE
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "hsdaq.h"

#define MAX_OBJECTS 256

const char MODEL[] = "ET-7H16";
static const char SDK_VERSION[] = "1.5.0";
static const char FIRMWARE_VERSION[] = "1.3.2";
static const char HARDWARE_VERSION[] = "1.1";

pthread_mutex_t g_lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static uint32_t g_last_error;
static void *g_objects[MAX_OBJECTS];
static uintptr_t g_ids[MAX_OBJECTS];
static uintptr_t g_next_id = 0x1000;

double now_s(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

int fail(uint32_t code)
{
    pthread_mutex_lock(&g_lock);
    g_last_error = code;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

void *add_object(void *object)
{
    for (int i = 0; i < MAX_OBJECTS; i++)
        if (!g_objects[i]) {
            g_objects[i] = object;
            g_ids[i] = g_next_id += 0x10;   /* a released handle is never handed out again */
            return (void *)g_ids[i];
        }
    return NULL;
}

void remove_object(void *handle)
{
    for (int i = 0; i < MAX_OBJECTS; i++)
        if (g_objects[i] && g_ids[i] == (uintptr_t)handle)
            g_objects[i] = NULL;
}

void *find_object(void *handle, int kind)
{
    for (int i = 0; handle && i < MAX_OBJECTS; i++)
        if (g_objects[i] && g_ids[i] == (uintptr_t)handle && *(int *)g_objects[i] == kind)
            return g_objects[i];
    return NULL;
}

unit_t *find_unit(void *handle)
{
    pthread_mutex_lock(&g_lock);
    unit_t *u = find_object(handle, OBJ_UNIT);
    pthread_mutex_unlock(&g_lock);
    if (!u) fail(HS_ERR_INVALID_HANDLE_VALUE);
    return u;
}

void wide_to_utf8(const uint16_t *w, char *out, size_t size)
{
    size_t n = 0;
    for (; w && *w && n + 4 < size; w++) {
        uint32_t c = *w;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

void utf8_to_wide(const char *s, uint16_t *out, size_t units)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && n + 1 < units) {
        uint32_t c = *p++;
        if (c >= 0xE0 && p[0] && p[1]) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0 && p[0]) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p++; }
        out[n++] = (uint16_t)c;
    }
    out[n] = 0;
}

/* HSDAQ_AI: per channel "DC" or "DC+AMP@HZ"; unset: channel k carries a 50 Hz sine of (k+1)*0.5 V. */
static void wire_inputs(unit_t *u)
{
    const char *ai = getenv("HSDAQ_AI");
    for (int ch = 0; ch < AI_CHANNELS; ch++) {
        signal_t s = { 0, 0, 0 };
        if (!ai) { s.amp = (ch + 1) * 0.5; s.hz = 50; }
        u->ai[ch] = s;
    }
    for (int ch = 0; ai && *ai && ch < AI_CHANNELS; ch++) {
        char *end;
        u->ai[ch].dc = strtod(ai, &end);
        if (*end == '+') {
            u->ai[ch].amp = strtod(end + 1, &end);
            if (*end == '@') u->ai[ch].hz = strtod(end + 1, &end);
        }
        ai = strchr(ai, ',');
        if (!ai) break;
        ai++;
    }
    const char *v = getenv("HSDAQ_DI");
    u->di = v ? (uint32_t)strtoul(v, NULL, 0) & 0xFF : 0;
    v = getenv("HSDAQ_PULSE_HZ");
    u->pulse_hz = v ? strtod(v, NULL) : 1000;
    v = getenv("HSDAQ_TRIG_MS");
    u->trig_ms = v ? strtod(v, NULL) : -1;
    v = getenv("HSDAQ_SD");
    snprintf(u->sd, sizeof u->sd, "%s", v ? v : "");
}

void *HS_Device_Create(const char *connection)
{
    char ip[64];
    snprintf(ip, sizeof ip, "%s", connection ? connection : "");
    char *comma = strchr(ip, ',');
    if (comma) *comma = 0;
    if (strncmp(ip, "127.", 4) != 0) {
        fail(HS_ERR_DEVICE_OPEN_FAILED);
        return NULL;
    }
    unit_t *u = calloc(1, sizeof *u);
    if (!u) { fail(HS_ERR_MEMORY_ALLOCATED); return NULL; }
    u->kind = OBJ_UNIT;
    u->last_octet = atoi(strrchr(ip, '.') + 1);
    u->t_create = now_s();
    wire_inputs(u);
    unit_power_on(u);
    pthread_mutex_lock(&g_lock);
    void *h = add_object(u);
    pthread_mutex_unlock(&g_lock);
    if (!h) { free(u); fail(HS_ERR_MEMORY_ALLOCATED); }
    return h;
}

int HS_Device_Release(void *h)
{
    unit_t *u = find_unit(h);
    if (!u) return 0;
    scan_stop(u);
    pthread_mutex_lock(&g_lock);
    remove_object(h);
    log_close(u);
    pthread_mutex_unlock(&g_lock);
    scan_free(u);
    free(u);
    return 1;
}

/* The unit's state at power-on: all that is set through the API, but not the wiring. */
void unit_power_on(unit_t *u)
{
    u->do_reg = 0;
    memset(u->cfg_val, 0, sizeof u->cfg_val);
    memset(u->cfg_str, 0, sizeof u->cfg_str);
    set_config(u, 5, 0, 50);        /* RMS base frequency (Hz) */
    for (int ch = 0; ch < AI_CHANNELS; ch++) set_config(u, 6, ch, 1000);   /* RMS gain, 1000 = x1 */
    u->enc_mode = u->enc_lpf = u->enc_xor = 0;
    u->enc_t0 = now_s();
    for (int i = 0; i < COUNTERS; i++) { u->cnt_mode[i] = u->cnt_init[i] = 0; u->cnt_t0[i] = u->enc_t0; }
    for (int i = 0; i < DI_COUNTERS; i++) u->dicnt_mode[i] = u->dicnt_init[i] = 0;
    u->chcnt = 8; u->gain = 0; u->trigmode = 0; u->rate = 1000; u->target = 0;
    u->transmethod = 0; u->autorun = 0;
    u->atrig_mode = 0; u->atrig_left = u->atrig_right = 0; u->delay_us = 0;
    memset(u->atrig_en, 0, sizeof u->atrig_en);
    u->sync_header = u->sync_options = 0;
    u->sync_entries = 0;
}

static int copy_text(uint8_t *buf, size_t size, const char *text)
{
    if (!buf) return fail(HS_ERR_INVALID_PARAMETER);
    memset(buf, 0, size);
    memcpy(buf, text, strlen(text));
    return 1;
}

int HS_GetSDKVersion(uint8_t *buf)
{
    return copy_text(buf, 32, SDK_VERSION);
}

void HS_GetFirmwareVersion(void *h, uint8_t *buf)
{
    if (find_unit(h)) copy_text(buf, 128, FIRMWARE_VERSION);
}

int HS_GetHWFirmwareVersion(void *h, uint8_t *buf)
{
    return find_unit(h) && copy_text(buf, 128, HARDWARE_VERSION);
}

int HS_GetModelName(void *h, uint8_t *buf)
{
    return find_unit(h) && copy_text(buf, 128, MODEL);
}

uint32_t HS_GetLastError(void)
{
    pthread_mutex_lock(&g_lock);
    uint32_t e = g_last_error;
    pthread_mutex_unlock(&g_lock);
    return e;
}

void HS_SetLastError(uint32_t code)
{
    fail(code);
}

void HS_ClearLastError(void)
{
    fail(HS_ERR_SUCCESS);
}
