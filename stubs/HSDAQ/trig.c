/* HSDAQ stand-in: the unit's Trig input.  It receives one pulse HSDAQ_TRIG_MS after a scan
 * starts (when that is set) and the pulse trains of the pulse-module stand-in (PACNET), which
 * reports them through HSSIM_SetTrigInput. */
#include <math.h>
#include "hsdaq.h"

#define TRAINS 64

typedef struct { double start, stop, hz; uint32_t count; } train_t;

static train_t g_trains[TRAINS];
static int g_ntrains;

/* Called by the pulse-module stand-in when its channel 0 output starts or stops:
 * hz pulses per second, count pulses in all (0: until stopped). */
void HSSIM_SetTrigInput(double hz, uint32_t count, int running)
{
    pthread_mutex_lock(&g_lock);
    double t = now_s();
    if (g_ntrains > 0 && g_trains[g_ntrains - 1].stop > t)
        g_trains[g_ntrains - 1].stop = t;
    if (running && hz > 0) {
        if (g_ntrains == TRAINS) {
            for (int i = 1; i < TRAINS; i++) g_trains[i - 1] = g_trains[i];
            g_ntrains--;
        }
        train_t tr = { t, INFINITY, hz, count };
        g_trains[g_ntrains++] = tr;
    }
    pthread_mutex_unlock(&g_lock);
}

/* pulses of a train at or before time t */
static uint64_t train_upto(const train_t *tr, double t)
{
    if (t < tr->start) return 0;
    double last = (t < tr->stop ? t : tr->stop);
    uint64_t n = (uint64_t)floor((last - tr->start) * tr->hz) + 1;
    if (tr->stop <= t) {                    /* pulses strictly before the stop */
        uint64_t m = (uint64_t)ceil((tr->stop - tr->start) * tr->hz);
        if (m < n) n = m;
    }
    if (tr->count && n > tr->count) n = tr->count;
    return n;
}

static int single_pulse(const unit_t *u, double a, double b, double *t)
{
    if (u->trig_ms < 0) return 0;
    *t = u->start_time + u->trig_ms / 1000.0;
    return *t > a && *t <= b;
}

/* Trig pulses in (a, b]. */
uint64_t trig_pulses(const unit_t *u, double a, double b)
{
    double t;
    uint64_t n = single_pulse(u, a, b, &t);
    for (int i = 0; i < g_ntrains; i++)
        n += train_upto(&g_trains[i], b) - train_upto(&g_trains[i], a);
    return n;
}

/* Time of the k-th (from 0) Trig pulse in (a, b]; the trains follow one another in time. */
double trig_pulse_time(const unit_t *u, double a, double b, uint64_t k)
{
    double single;
    if (single_pulse(u, a, b, &single)) {
        uint64_t before = 0;
        for (int i = 0; i < g_ntrains; i++) {
            uint64_t lo = train_upto(&g_trains[i], a), hi = train_upto(&g_trains[i], nextafter(single, a));
            if (hi > lo) before += hi - lo;
        }
        if (k == before) return single;
        if (k > before) k--;
    }
    for (int i = 0; i < g_ntrains; i++) {
        const train_t *tr = &g_trains[i];
        uint64_t lo = train_upto(tr, a), hi = train_upto(tr, b);
        if (k < hi - lo) return tr->start + (lo + k) / tr->hz;
        k -= hi - lo;
    }
    return b;
}

/* The first Trig pulse in (a, b], if any. */
int trig_first(const unit_t *u, double a, double b, double *t)
{
    if (!trig_pulses(u, a, b)) return 0;
    *t = trig_pulse_time(u, a, b, 0);
    return 1;
}
