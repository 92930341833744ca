/* Stand-in for the native HSDAQ driver (HSDAQ.dll) that 010_HSDAQNet imports.
 * No unit is attached to this machine, so the driver drives a simulated one (an ET-7H16
 * answering on loopback addresses) that lives in this library; see STANDINS.md beside the
 * project.  This header holds what the parts of the stand-in share. */
#ifndef HSDAQ_STUB_H
#define HSDAQ_STUB_H

#include <stdint.h>
#include <stdio.h>
#include <pthread.h>

#define AI_CHANNELS 8
#define AI_GAINS 2
#define DO_CHANNELS 8
#define AO_CHANNELS 2
#define COUNTERS 2
#define DI_COUNTERS 8
#define CFG_TYPES 16
#define CFG_PARAMS 64
#define CFG_STR 64
#define RING_SAMPLES 1048576u
#define SYNC_ENTRIES 16

/* Error codes, as in ErrCode of 010_HSDAQNet. */
enum {
    HS_ERR_SUCCESS = 0,
    HS_ERR_UNKNOWN = 1,
    HS_ERR_FUNCTION_NOT_SUPPORT = 0x13006,
    HS_ERR_INVALID_HANDLE_VALUE = 0x1300A,
    HS_ERR_INVALID_PARAMETER = 0x1300C,
    HS_ERR_MEMORY_ALLOCATED = 0x1300E,
    HS_ERR_DEVICE_OPEN_FAILED = 0x17006,
    HS_ERR_IO_GAIN = 0x18005,
    HS_ERR_IO_VALUE_OUT_OF_RANGE = 0x18007,
    HS_ERR_IO_CHANNEL_OUT_OF_RANGE = 0x18008,
};

/* AI scan status bits. */
enum {
    ST_COLLECTING = 0x01,
    ST_OVERFLOW = 0x02,
    ST_STOPPED = 0x10,
    ST_TRIGGERED = 0x40,
    ST_TARGET = 0x80,
};

typedef void (*event_cb)(uint32_t bit, uint32_t waiting);

typedef struct { double dc, amp, hz; } signal_t;

enum { OBJ_UNIT = 1, OBJ_LOGFILE = 2 };

typedef struct logfile logfile_t;

typedef struct unit {
    int kind;                       /* OBJ_UNIT */
    int last_octet;
    double t_create;
    /* what is wired to the inputs */
    signal_t ai[AI_CHANNELS];
    uint32_t di;
    double pulse_hz;
    double trig_ms;                 /* < 0: no pulse */
    char sd[1024];
    /* single-point state */
    uint32_t do_reg;
    int cfg_val[CFG_TYPES][CFG_PARAMS];
    char cfg_str[CFG_TYPES][CFG_PARAMS][CFG_STR];
    int enc_mode, enc_lpf, enc_xor;
    double enc_t0;
    uint32_t cnt_mode[COUNTERS], cnt_init[COUNTERS];
    double cnt_t0[COUNTERS];
    uint32_t dicnt_mode[DI_COUNTERS], dicnt_init[DI_COUNTERS];
    /* scan parameters */
    int chcnt, gain, trigmode, rate, transmethod, autorun;
    uint32_t target;
    int atrig_mode;
    uint8_t atrig_en[AI_CHANNELS];
    float atrig_hi[AI_CHANNELS], atrig_lo[AI_CHANNELS];
    uint32_t atrig_left, atrig_right;
    uint32_t delay_us;
    /* scan state */
    int running;
    pthread_t thread;
    int thread_live;
    double start_time;              /* when the scan was started */
    double scan_t0;                 /* time of scan 0 once the start condition is met */
    int started;                    /* start condition met (trigger seen) */
    double trig_seen_until;         /* Trig pulses up to this time are handled */
    uint64_t next_scan;             /* index of the next scan to take */
    uint32_t status;
    uint32_t total;                 /* samples collected since start */
    uint32_t *ring;                 /* samples waiting for the program: raw code | channel << 16 */
    uint32_t ring_cap, ring_head, ring_count;
    uint32_t held;                  /* transfer method 1: samples kept in the unit */
    uint32_t *pre;                  /* analog trigger: samples before the trigger, as in ring */
    uint32_t pre_cap, pre_head, pre_count;
    uint32_t post;                  /* analog trigger: samples from the triggering scan on */
    /* events */
    event_cb cb;
    uint32_t cb_mask, cb_fired;
    /* sync-in */
    uint32_t sync_header, sync_options;
    int sync_entries;
    uint16_t sync_ch[SYNC_ENTRIES], sync_type[SYNC_ENTRIES];
    uint32_t *sync_ring;            /* frames of sync_words words */
    uint32_t sync_words, sync_cap, sync_head, sync_count, sync_total, sync_status;
    /* logger */
    FILE *log;
    int log_type;
} unit_t;

/* shared by the parts */
extern pthread_mutex_t g_lock;
double now_s(void);
int fail(uint32_t code);            /* sets the last error, returns 0 */
void *find_object(void *handle, int kind);
unit_t *find_unit(void *handle);    /* takes the lock; sets HS_ERR_INVALID_HANDLE_VALUE when not found */
void *add_object(void *object);
void remove_object(void *handle);
void unit_power_on(unit_t *u);
void set_config(unit_t *u, int type, int param, int value);
void wide_to_utf8(const uint16_t *w, char *out, size_t size);
void utf8_to_wide(const char *s, uint16_t *out, size_t units);

/* an API call on a unit: the body runs under the lock when the handle is a unit's */
#define BEGIN(h) pthread_mutex_lock(&g_lock); unit_t *u = find_unit(h); int ok = u != NULL; if (ok) {
#define END } pthread_mutex_unlock(&g_lock); return ok;

/* calibration and codes */
void cal_table(int ch, int gain, uint16_t *gainval, int16_t *offset);
double full_scale(int gain);
uint16_t volts_to_raw(const uint16_t *gainval, const int16_t *offset, int ch, int gain, double volts);
double raw_to_volts(const uint16_t *gainval, const int16_t *offset, int ch, int gain, int raw);
double signal_at(const unit_t *u, int ch, double t);
const uint16_t *unit_gains(void);
const int16_t *unit_offsets(void);
uint32_t counter_at(const unit_t *u, int ch, double t);
uint32_t dicnt_at(const unit_t *u, int ch);

/* Trig input */
uint64_t trig_pulses(const unit_t *u, double a, double b);
int trig_first(const unit_t *u, double a, double b, double *t);
double trig_pulse_time(const unit_t *u, double a, double b, uint64_t k);

/* scans */
void scan_stop(unit_t *u);
void scan_advance(unit_t *u, double now);
void scan_free(unit_t *u);
int scan_start(unit_t *u);
int sync_start(unit_t *u);
void sync_frame(unit_t *u, double t);
void log_write(unit_t *u, const uint16_t *codes, uint32_t n);
void log_close(unit_t *u);
int logfile_table(void *h, const uint16_t **gains, const int16_t **offsets);

#endif
