/* HSDAQ stand-in: buffered AI scans of the simulated unit.  A scan runs in real time: while it
 * runs, a thread of the unit advances it every few milliseconds, under the lock shared with the
 * API; like the unit's data packets, what was acquired reaches the buffer in batches.  Trigger
 * modes: 0 software, 1 external clock, 2 post-trigger, 5 delay trigger, 6 analog trigger, 8 RMS. */
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "hsdaq.h"

#define PI 3.14159265358979323846

static uint32_t waiting(const unit_t *u)
{
    return u->ring_count - u->held;
}

static void finish(unit_t *u, uint32_t bits)
{
    u->status = (u->status & ~ST_COLLECTING) | bits;
    u->running = 0;
}

/* One sample leaves the unit: into the logger's file, or into the buffer for the program to read. */
static void emit(unit_t *u, uint32_t sample)
{
    if (!u->running) return;
    if (u->log) {
        uint16_t code = (uint16_t)sample;
        log_write(u, &code, 1);
        u->total++;
        if (u->target && u->total >= u->target) finish(u, ST_TARGET);
        return;
    }
    if (u->ring_count == u->ring_cap) {
        finish(u, ST_OVERFLOW | ST_STOPPED);
        return;
    }
    u->ring[(u->ring_head + u->ring_count) % u->ring_cap] = sample;
    u->ring_count++;
    if (u->transmethod == 1) u->held++;
    u->total++;
    if (u->target && u->total >= u->target) finish(u, ST_TARGET);
}

/* RMS over one period of the RMS base frequency ending at t, times the channel's RMS gain. */
static double rms_at(const unit_t *u, int ch, double t)
{
    const signal_t *s = &u->ai[ch];
    double base = u->cfg_val[5][0] > 0 ? u->cfg_val[5][0] : 50;
    double T = 1.0 / base, b = t - u->t_create, a = b - T, w = 2 * PI * s->hz;
    double mean_sq = s->dc * s->dc;
    if (w > 0) {
        double int_sin = (cos(w * a) - cos(w * b)) / w;
        double int_sin2 = T / 2 - (sin(2 * w * b) - sin(2 * w * a)) / (4 * w);
        mean_sq += (2 * s->dc * s->amp * int_sin + s->amp * s->amp * int_sin2) / T;
    }
    return sqrt(mean_sq > 0 ? mean_sq : 0) * u->cfg_val[6][ch] / 1000.0;
}

static int atrig_fires(const unit_t *u, const double *volts)
{
    for (int ch = 0; ch < u->chcnt; ch++) {
        if (!u->atrig_en[ch]) continue;
        double v = volts[ch], hi = u->atrig_hi[ch], lo = u->atrig_lo[ch];
        switch (u->atrig_mode) {
        case 0: if (v > hi) return 1; break;
        case 1: if (v < lo) return 1; break;
        case 2: if (v > hi || v < lo) return 1; break;
        case 3: if (v >= lo && v <= hi) return 1; break;
        }
    }
    return 0;
}

/* The unit samples channels 0..count-1 at time t. */
static void take_scan(unit_t *u, double t)
{
    if (u->sync_entries) {
        sync_frame(u, t);
        return;
    }
    uint16_t codes[AI_CHANNELS];
    double volts[AI_CHANNELS];
    for (int ch = 0; ch < u->chcnt; ch++) {
        double v = u->trigmode == 8 ? rms_at(u, ch, t) : signal_at(u, ch, t);
        codes[ch] = volts_to_raw(unit_gains(), unit_offsets(), ch, u->gain, v);
    }
    if (u->trigmode == 6 && !(u->status & ST_TRIGGERED)) {
        for (int ch = 0; ch < u->chcnt; ch++)       /* the trigger compares what the unit measures */
            volts[ch] = raw_to_volts(unit_gains(), unit_offsets(), ch, u->gain, codes[ch]);
        /* the trigger is armed once it holds the samples kept before it */
        if (u->pre_count < u->pre_cap || !atrig_fires(u, volts)) {
            for (int ch = 0; ch < u->chcnt && u->pre_cap; ch++) {
                u->pre[(u->pre_head + u->pre_count) % u->pre_cap] = codes[ch] | (uint32_t)ch << 16;
                if (u->pre_count < u->pre_cap) u->pre_count++;
                else u->pre_head = (u->pre_head + 1) % u->pre_cap;
            }
            return;
        }
        u->status |= ST_TRIGGERED;
        for (uint32_t i = 0; i < u->pre_count; i++) emit(u, u->pre[(u->pre_head + i) % u->pre_cap]);
        u->pre_count = 0;
    }
    for (int ch = 0; ch < u->chcnt; ch++) {
        emit(u, codes[ch] | (uint32_t)ch << 16);
        if (u->trigmode == 6 && u->running && u->atrig_right && ++u->post >= u->atrig_right)
            finish(u, ST_TARGET);
    }
}

/* Takes every scan due by now. */
void scan_advance(unit_t *u, double now)
{
    if (!u->running) return;
    if (u->trigmode == 1) {                         /* each Trig pulse makes one scan */
        uint64_t n = trig_pulses(u, u->trig_seen_until, now);
        for (uint64_t i = 0; i < n && u->running; i++) take_scan(u, trig_pulse_time(u, u->trig_seen_until, now, i));
        u->trig_seen_until = now;
        return;
    }
    if (!u->started) {                              /* 2 and 5: wait for the first Trig pulse */
        double t;
        if (trig_first(u, u->trig_seen_until, now, &t)) {
            u->started = 1;
            u->scan_t0 = t + (u->trigmode == 5 ? u->delay_us / 1e6 : 0);
        }
        u->trig_seen_until = now;
        if (!u->started) return;
    }
    for (;;) {
        double t = u->scan_t0 + (double)u->next_scan / u->rate;
        if (!u->running || t > now) break;
        take_scan(u, t);
        u->next_scan++;
    }
}

/* The unit's thread: advances the scan and fires the event callback. */
static void *scan_thread(void *arg)
{
    unit_t *u = arg;
    for (;;) {
        pthread_mutex_lock(&g_lock);
        scan_advance(u, now_s());
        if (u->log) fflush(u->log);
        uint32_t fire = u->status & u->cb_mask & ~u->cb_fired;
        u->cb_fired |= fire;
        event_cb cb = u->cb;
        uint32_t count = waiting(u);
        int live = u->running;
        pthread_mutex_unlock(&g_lock);
        for (uint32_t bit = 1; cb && bit <= 0x8000; bit <<= 1)
            if (fire & bit) cb(bit, count);
        if (!live) return NULL;
        usleep(5000);
    }
}

static void join_thread(unit_t *u)
{
    if (!u->thread_live) return;
    u->thread_live = 0;
    if (pthread_equal(u->thread, pthread_self())) pthread_detach(u->thread);
    else pthread_join(u->thread, NULL);
}

/* Stops a running scan; call without holding the lock. */
void scan_stop(unit_t *u)
{
    pthread_mutex_lock(&g_lock);
    if (u->running) {
        scan_advance(u, now_s());
        u->running = 0;
        u->status &= ~ST_COLLECTING;
    }
    pthread_mutex_unlock(&g_lock);
    join_thread(u);
}

void scan_free(unit_t *u)
{
    free(u->ring);
    free(u->pre);
    free(u->sync_ring);
    u->ring = u->pre = u->sync_ring = NULL;
    u->ring_cap = u->pre_cap = u->sync_cap = 0;
}

/* Starts the scan; the lock is not held. */
int scan_start(unit_t *u)
{
    scan_stop(u);
    pthread_mutex_lock(&g_lock);
    uint32_t cap = u->target ? u->target : RING_SAMPLES;
    if (cap != u->ring_cap) {
        free(u->ring);
        u->ring = malloc(sizeof *u->ring * cap);
        u->ring_cap = u->ring ? cap : 0;
    }
    free(u->pre);
    u->pre = u->trigmode == 6 && u->atrig_left ? malloc(sizeof *u->pre * u->atrig_left) : NULL;
    u->pre_cap = u->pre ? u->atrig_left : 0;
    int ok = u->ring && sync_start(u);
    if (!ok) {
        pthread_mutex_unlock(&g_lock);
        return fail(HS_ERR_MEMORY_ALLOCATED);
    }
    u->ring_head = u->ring_count = u->held = u->pre_head = u->pre_count = u->post = 0;
    u->total = 0;
    u->status = ST_COLLECTING;
    u->cb_fired = 0;
    u->start_time = u->scan_t0 = u->trig_seen_until = now_s();
    u->next_scan = 0;
    u->started = u->trigmode != 2 && u->trigmode != 5;
    u->running = 1;
    u->thread_live = pthread_create(&u->thread, NULL, scan_thread, u) == 0;
    pthread_mutex_unlock(&g_lock);
    return 1;
}

int HS_SetAIScanParam(void *h, short chcnt, short gain, short trigmode, int rate, uint32_t target, short transmethod, short autorun)
{
    BEGIN(h)
    if (chcnt < 1 || chcnt > AI_CHANNELS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (gain < 0 || gain >= AI_GAINS) ok = fail(HS_ERR_IO_GAIN);
    else if (!(trigmode == 0 || trigmode == 1 || trigmode == 2 || trigmode == 5 || trigmode == 6 || trigmode == 8))
        ok = fail(HS_ERR_INVALID_PARAMETER);
    else if (rate < 1 || rate > 200000) ok = fail(HS_ERR_INVALID_PARAMETER);
    else {
        u->chcnt = chcnt; u->gain = gain; u->trigmode = trigmode; u->rate = rate;
        u->target = target; u->transmethod = transmethod; u->autorun = autorun;
    }
    END
}

int HS_GetAIScanParam(void *h, short *chcnt, short *gain, short *trigmode, int *rate, uint32_t *target, short *transmethod, short *autorun)
{
    BEGIN(h)
    *chcnt = (short)u->chcnt; *gain = (short)u->gain; *trigmode = (short)u->trigmode; *rate = u->rate;
    *target = u->target; *transmethod = (short)u->transmethod; *autorun = (short)u->autorun;
    END
}

int HS_SetAIAnalogTriggerParam(void *h, int mode, const uint8_t *enable, const float *high, const float *low, int total,
                               uint32_t left, uint32_t right, uint32_t reserved)
{
    BEGIN(h)
    if (total < 1 || total > AI_CHANNELS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (mode < 0 || mode > 3) ok = fail(HS_ERR_INVALID_PARAMETER);
    else {
        u->atrig_mode = mode;
        for (int ch = 0; ch < AI_CHANNELS; ch++) {
            u->atrig_en[ch] = ch < total ? enable[ch] != 0 : 0;
            u->atrig_hi[ch] = ch < total ? high[ch] : 0;
            u->atrig_lo[ch] = ch < total ? low[ch] : 0;
        }
        u->atrig_left = left;
        u->atrig_right = right;
    }
    END
}

int HS_GetAIAnalogTriggerParam(void *h, int *mode, uint8_t *enable, float *high, float *low, int total,
                               uint32_t *left, uint32_t *right, uint32_t *reserved)
{
    BEGIN(h)
    if (total < 1 || total > AI_CHANNELS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else {
        *mode = u->atrig_mode;
        for (int ch = 0; ch < total; ch++) { enable[ch] = u->atrig_en[ch]; high[ch] = u->atrig_hi[ch]; low[ch] = u->atrig_lo[ch]; }
        *left = u->atrig_left; *right = u->atrig_right; *reserved = 0;
    }
    END
}

int HS_SetAIDelayTriggerParam(void *h, uint32_t delay_us, uint32_t reserved)
{
    BEGIN(h)
    u->delay_us = delay_us;
    END
}

int HS_GetAIDelayTriggerParam(void *h, uint32_t *delay_us, uint32_t *reserved)
{
    BEGIN(h)
    *delay_us = u->delay_us;
    *reserved = 0;
    END
}

int HS_StartAIScan(void *h)
{
    unit_t *u = find_unit(h);
    return u && scan_start(u);
}

int HS_StopAIScan(void *h)
{
    unit_t *u = find_unit(h);
    if (u) scan_stop(u);
    return u != NULL;
}

int HS_GetAIBufferStatus(void *h, uint16_t *status, uint32_t *count)
{
    BEGIN(h)
    *status = (uint16_t)u->status;
    *count = waiting(u);
    END
}

int HS_GetTotalSamplingStatus(void *h, uint32_t *total, uint32_t *status)
{
    BEGIN(h)
    *total = u->total;
    *status = u->status;
    END
}

/* Takes up to n waiting samples off the buffer. */
static uint32_t take(void *h, uint32_t *codes, float *volts, uint32_t n)
{
    uint32_t got = 0;
    pthread_mutex_lock(&g_lock);
    unit_t *u = find_unit(h);
    if (u && u->ring) {
        got = waiting(u) < n ? waiting(u) : n;
        for (uint32_t i = 0; i < got; i++) {
            uint32_t s = u->ring[(u->ring_head + i) % u->ring_cap];
            int ch = (int)(s >> 16), raw = (int)(s & 0xFFFF);
            if (codes) codes[i] = (uint32_t)raw;
            if (volts) volts[i] = (float)raw_to_volts(unit_gains(), unit_offsets(), ch, u->gain, raw);
        }
        u->ring_head = (u->ring_head + got) % u->ring_cap;
        u->ring_count -= got;
    }
    pthread_mutex_unlock(&g_lock);
    return got;
}

uint32_t HS_GetAIBufferHex(void *h, uint32_t *buffer, uint32_t n)
{
    return take(h, buffer, NULL, n);
}

uint32_t HS_GetAIBuffer(void *h, float *buffer, uint32_t n)
{
    return take(h, NULL, buffer, n);
}

int HS_ClearAIBuffer(void *h)
{
    BEGIN(h)
    u->ring_head = u->ring_count = u->held = 0;
    END
}

/* Transfer method 1: the unit sends the samples it holds. */
int HS_TransmitDataCmd(void *h)
{
    BEGIN(h)
    u->held = 0;
    END
}

/* The callback fires once, from the unit's thread, when a status bit of the mask becomes set. */
uint16_t HS_SetEventCallback(void *h, uint16_t mask, uint16_t param, event_cb callback, void *callback_param)
{
    BEGIN(h)
    if (!callback) ok = fail(HS_ERR_INVALID_PARAMETER);
    else { u->cb = callback; u->cb_mask = mask; u->cb_fired = u->status & mask; }
    END
}

uint16_t HS_RemoveEventCallback(void *h, uint16_t mask)
{
    BEGIN(h)
    u->cb_mask &= ~(uint32_t)mask;
    if (!u->cb_mask) u->cb = NULL;
    END
}
