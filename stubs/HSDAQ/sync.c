/* HSDAQ stand-in: sync-in scans.  While sync-in is on (entries > 0), each scan of the AI scan
 * makes one frame: a header (sequence number from 1; 0 none, 1 32-bit, 2 64-bit), then the values
 * of each entry.  Entry types: 0 AI (float bits), 1 AI raw, 2/4 DI counters (16/32-bit),
 * 3/5 counters (16/32-bit), 6 DI, 7 DO.  The scan's target counts frames. */
#include <stdlib.h>
#include <string.h>
#include "hsdaq.h"

enum { GROUP_AI, GROUP_DI, GROUP_DO, GROUP_DICNT, GROUP_CNT, GROUPS };

static int group_of(int type)
{
    static const int groups[] = { GROUP_AI, GROUP_AI, GROUP_DICNT, GROUP_CNT, GROUP_DICNT, GROUP_CNT, GROUP_DI, GROUP_DO };
    return groups[type];
}

static int header_words(const unit_t *u)
{
    return (int)u->sync_header;
}

/* values per frame of an entry */
static int entry_words(const unit_t *u, int e)
{
    return u->sync_type[e] >= 6 ? 1 : u->sync_ch[e];
}

/* values per frame of a group, and where entry e's values start within its group */
static int group_words(const unit_t *u, int group, int upto)
{
    int n = 0;
    for (int e = 0; e < upto; e++)
        if (group_of(u->sync_type[e]) == group) n += entry_words(u, e);
    return n;
}

int sync_start(unit_t *u)
{
    free(u->sync_ring);
    u->sync_ring = NULL;
    u->sync_cap = u->sync_head = u->sync_count = u->sync_total = u->sync_status = 0;
    if (!u->sync_entries) return 1;
    u->sync_words = (uint32_t)header_words(u);
    for (int e = 0; e < u->sync_entries; e++) u->sync_words += (uint32_t)entry_words(u, e);
    u->sync_cap = RING_SAMPLES / (u->sync_words ? u->sync_words : 1);
    u->sync_ring = malloc(sizeof *u->sync_ring * u->sync_words * u->sync_cap);
    return u->sync_ring != NULL;
}

/* One frame of the scan taken at time t. */
void sync_frame(unit_t *u, double t)
{
    if (u->sync_count == u->sync_cap) {
        u->sync_status = 2;
        u->status = (u->status & ~ST_COLLECTING) | ST_OVERFLOW | ST_STOPPED;
        u->running = 0;
        return;
    }
    uint32_t *f = u->sync_ring + (size_t)((u->sync_head + u->sync_count) % u->sync_cap) * u->sync_words;
    uint64_t seq = (uint64_t)u->sync_total + 1;
    if (u->sync_header >= 1) *f++ = (uint32_t)seq;
    if (u->sync_header == 2) *f++ = (uint32_t)(seq >> 32);
    for (int e = 0; e < u->sync_entries; e++) {
        int type = u->sync_type[e];
        for (int ch = 0; ch < entry_words(u, e); ch++) {
            switch (type) {
            case 0: {
                uint16_t raw = volts_to_raw(unit_gains(), unit_offsets(), ch, u->gain, signal_at(u, ch, t));
                float v = (float)raw_to_volts(unit_gains(), unit_offsets(), ch, u->gain, raw);
                memcpy(f++, &v, sizeof v);
                break;
            }
            case 1: *f++ = volts_to_raw(unit_gains(), unit_offsets(), ch, u->gain, signal_at(u, ch, t)); break;
            case 2: *f++ = dicnt_at(u, ch) & 0xFFFF; break;
            case 4: *f++ = dicnt_at(u, ch); break;
            case 3: *f++ = counter_at(u, ch, t) & 0xFFFF; break;
            case 5: *f++ = counter_at(u, ch, t); break;
            case 6: *f++ = u->di; break;
            case 7: *f++ = u->do_reg; break;
            }
        }
    }
    u->sync_count++;
    u->sync_total++;
    u->total = u->sync_total;
    if (u->target && u->sync_total >= u->target) {
        u->sync_status = 1;
        u->status = (u->status & ~ST_COLLECTING) | ST_TARGET;
        u->running = 0;
    }
}

static int check_entry(uint16_t count, uint16_t type)
{
    static const uint16_t most[] = { AI_CHANNELS, AI_CHANNELS, DI_COUNTERS, COUNTERS, DI_COUNTERS, COUNTERS, 1, 1 };
    if (type > 7) return fail(HS_ERR_INVALID_PARAMETER);
    if (count < 1 || (type < 6 && count > most[type])) return fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    return 1;
}

int HS_SetSyncInScanParam(void *h, uint32_t header, const uint16_t *counts, const uint16_t *types, uint16_t entries,
                          uint32_t options, uint32_t reserved)
{
    BEGIN(h)
    if (header > 2 || entries > SYNC_ENTRIES || (entries && (!counts || !types))) ok = fail(HS_ERR_INVALID_PARAMETER);
    for (int e = 0; ok && e < entries; e++) ok = check_entry(counts[e], types[e]);
    if (ok) {
        u->sync_header = header;
        u->sync_options = options;
        u->sync_entries = entries;
        for (int e = 0; e < entries; e++) { u->sync_ch[e] = counts[e]; u->sync_type[e] = types[e]; }
    }
    END
}

int HS_GetSyncInScanParam(void *h, uint32_t *header, uint16_t *counts, uint16_t *types, uint16_t size,
                          uint16_t *actual, uint32_t *options, uint32_t *reserved)
{
    BEGIN(h)
    *header = u->sync_header;
    for (int e = 0; e < u->sync_entries && e < size; e++) { counts[e] = u->sync_ch[e]; types[e] = u->sync_type[e]; }
    *actual = (uint16_t)u->sync_entries;
    *options = u->sync_options;
    *reserved = 0;
    END
}

int HS_GetSyncInBufferStatus(void *h, uint16_t *status, uint32_t *count)
{
    BEGIN(h)
    *status = (uint16_t)u->sync_status;
    *count = u->sync_count;
    END
}

int HS_GetSyncInTotalSamplingStatus(void *h, uint32_t *total, uint32_t *status)
{
    BEGIN(h)
    *total = u->sync_total;
    *status = u->sync_status;
    END
}

int HS_ClearSyncInBuffer(void *h)
{
    BEGIN(h)
    u->sync_head = u->sync_count = 0;
    END
}

/* Where each value of a frame goes: flat arrays frame by frame, or one array per channel. */
typedef struct {
    int flat;
    void *header;
    void *flat_group[GROUPS];       /* flat: uint32_t (AI, counters) or uint16_t (DI, DO) arrays */
    void **per_channel[GROUPS];     /* pointer form: an array per channel (DI, DO stay flat) */
} sink_t;

static uint32_t copy_frames(void *h, sink_t *s, uint32_t n)
{
    uint32_t got = 0;
    pthread_mutex_lock(&g_lock);
    unit_t *u = find_unit(h);
    if (u && u->sync_ring) {
        got = u->sync_count < n ? u->sync_count : n;
        int hw = header_words(u), width[GROUPS];
        for (int g = 0; g < GROUPS; g++) width[g] = group_words(u, g, u->sync_entries);
        for (uint32_t i = 0; i < got; i++) {
            const uint32_t *f = u->sync_ring + (size_t)((u->sync_head + i) % u->sync_cap) * u->sync_words;
            for (int k = 0; k < hw; k++, f++)
                if (s->header) ((uint32_t *)s->header)[i * hw + k] = *f;
            for (int e = 0; e < u->sync_entries; e++) {
                int g = group_of(u->sync_type[e]), at = group_words(u, g, e);
                for (int k = 0; k < entry_words(u, e); k++, f++) {
                    int j = at + k;
                    int small = g == GROUP_DI || g == GROUP_DO;
                    void *flat = s->flat_group[g];
                    if ((s->flat || small) && flat) {
                        if (small) ((uint16_t *)flat)[i * width[g] + j] = (uint16_t)*f;
                        else ((uint32_t *)flat)[i * width[g] + j] = *f;
                    } else if (!s->flat && !small && s->per_channel[g] && s->per_channel[g][j]) {
                        ((uint32_t *)s->per_channel[g][j])[i] = *f;
                    }
                }
            }
        }
        u->sync_head = (u->sync_head + got) % u->sync_cap;
        u->sync_count -= got;
    }
    pthread_mutex_unlock(&g_lock);
    return got;
}

uint32_t HS_GetSyncInBufferLV(void *h, uint32_t *header, uint32_t *ai, uint16_t *di, uint16_t *dout, uint32_t *dicnt,
                              uint32_t *cnt, uint32_t *ud1, uint32_t *ud2, uint32_t n)
{
    sink_t s = { 1, header, { ai, di, dout, dicnt, cnt }, { 0 } };
    return copy_frames(h, &s, n);
}

uint32_t HS_GetSyncInBuffer(void *h, void *header, void **ai, void *di, void *dout, void **dicnt, void **cnt,
                            void **ud1, void **ud2, uint32_t n)
{
    sink_t s = { 0, header, { NULL, di, dout, NULL, NULL }, { ai, NULL, NULL, dicnt, cnt } };
    return copy_frames(h, &s, n);
}
