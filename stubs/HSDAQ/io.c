/* HSDAQ stand-in: codes and calibration, single-point I/O, encoder, counters, configuration,
 * reboot, error messages and raw commands on the simulated unit. */
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include "hsdaq.h"

#define PI 3.14159265358979323846

/* Each channel and gain has its own gain value (near 32768) and small offset. */
void cal_table(int ch, int gain, uint16_t *gainval, int16_t *offset)
{
    *gainval = (uint16_t)(32768 - 90 + (ch * 53 + gain * 31) % 180);
    *offset = (int16_t)((ch * 7 + gain * 5) % 21 - 10);
}

double full_scale(int gain)
{
    return gain == 1 ? 10.0 : 5.0;
}

static int clamp_code(double code)
{
    long c = lround(code);
    return c < 0 ? 0 : c > 65535 ? 65535 : (int)c;
}

/* The raw code the unit gives for a voltage: offset binary carrying the channel's error. */
uint16_t volts_to_raw(const uint16_t *gainval, const int16_t *offset, int ch, int gain, double volts)
{
    int i = ch * AI_GAINS + gain;
    double counts = volts / full_scale(gain) * 32768.0;
    return (uint16_t)clamp_code(32768.0 + counts * gainval[i] / 32768.0 + offset[i]);
}

/* Calibrated volts of a raw code: the channel's error removed. */
double raw_to_volts(const uint16_t *gainval, const int16_t *offset, int ch, int gain, int raw)
{
    int i = ch * AI_GAINS + gain;
    double counts = (raw - 32768.0 - offset[i]) * 32768.0 / gainval[i];
    return counts / 32768.0 * full_scale(gain);
}

static uint16_t g_gain[AI_CHANNELS * AI_GAINS];
static int16_t g_offset[AI_CHANNELS * AI_GAINS];

const uint16_t *unit_gains(void)
{
    if (!g_gain[0])
        for (int ch = 0; ch < AI_CHANNELS; ch++)
            for (int g = 0; g < AI_GAINS; g++)
                cal_table(ch, g, &g_gain[ch * AI_GAINS + g], &g_offset[ch * AI_GAINS + g]);
    return g_gain;
}

const int16_t *unit_offsets(void)
{
    unit_gains();
    return g_offset;
}

double signal_at(const unit_t *u, int ch, double t)
{
    const signal_t *s = &u->ai[ch];
    return s->dc + s->amp * sin(2 * PI * s->hz * (t - u->t_create));
}

static int check_ai(int ch, int gain)
{
    if (ch < 0 || ch >= AI_CHANNELS) return fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    if (gain < 0 || gain >= AI_GAINS) return fail(HS_ERR_IO_GAIN);
    return 1;
}

static uint16_t read_raw(unit_t *u, int ch, int gain)
{
    return volts_to_raw(unit_gains(), unit_offsets(), ch, gain, signal_at(u, ch, now_s()));
}

int HS_ReadAIHEX(void *h, int ch, int gain, int64_t *value)
{
    BEGIN(h)
    ok = check_ai(ch, gain);
    if (ok) *value = read_raw(u, ch, gain);
    END
}

int HS_ReadAI(void *h, int ch, int gain, float *value)
{
    BEGIN(h)
    ok = check_ai(ch, gain);
    if (ok) *value = (float)raw_to_volts(unit_gains(), unit_offsets(), ch, gain, read_raw(u, ch, gain));
    END
}

int HS_ReadAIALL(void *h, int gain, float *values, int total)
{
    BEGIN(h)
    ok = check_ai(total - 1, gain);
    for (int ch = 0; ok && ch < total; ch++)
        values[ch] = (float)raw_to_volts(unit_gains(), unit_offsets(), ch, gain, read_raw(u, ch, gain));
    END
}

/* The calibration table that a unit handle or a log-file handle carries. */
static int handle_table(void *h, const uint16_t **gains, const int16_t **offsets)
{
    if (find_object(h, OBJ_UNIT)) {
        *gains = unit_gains();
        *offsets = unit_offsets();
        return 1;
    }
    return logfile_table(h, gains, offsets) || fail(HS_ERR_INVALID_HANDLE_VALUE);
}

int HS_Calibrate_Data_HEX(void *h, int ch, int gain, int raw, int *value)
{
    const uint16_t *g;
    const int16_t *o;
    pthread_mutex_lock(&g_lock);
    int ok = handle_table(h, &g, &o) && check_ai(ch, gain);
    if (ok) *value = clamp_code(32768.0 + raw_to_volts(g, o, ch, gain, raw) / full_scale(gain) * 32768.0);
    pthread_mutex_unlock(&g_lock);
    return ok;
}

int HS_Calibrate_Data_Float(void *h, int ch, int gain, int raw, float *value)
{
    const uint16_t *g;
    const int16_t *o;
    pthread_mutex_lock(&g_lock);
    int ok = handle_table(h, &g, &o) && check_ai(ch, gain);
    if (ok) *value = (float)raw_to_volts(g, o, ch, gain, raw);
    pthread_mutex_unlock(&g_lock);
    return ok;
}

int HS_ReadGainOffset(void *h, int ch, int gain, uint16_t *gainval, int16_t *offset)
{
    BEGIN(h)
    ok = check_ai(ch, gain);
    if (ok) cal_table(ch, gain, gainval, offset);
    END
}

int HS_ReadDIO(void *h, uint64_t *di, uint64_t *dout)
{
    BEGIN(h)
    *di = u->di;
    *dout = u->do_reg;
    END
}

int HS_WriteDO(void *h, uint64_t value)
{
    BEGIN(h)
    if (value >> DO_CHANNELS) ok = fail(HS_ERR_IO_VALUE_OUT_OF_RANGE);
    else u->do_reg = (uint32_t)value;
    END
}

int HS_WriteDOBit(void *h, int ch, int value)
{
    BEGIN(h)
    if (ch < 0 || ch >= DO_CHANNELS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (value) u->do_reg |= 1u << ch;
    else u->do_reg &= ~(1u << ch);
    END
}

/* The AO is watched by a meter: each write prints its voltage on stderr. */
static int write_ao(int ch, int gain, double volts)
{
    if (ch < 0 || ch >= AO_CHANNELS) return fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    if (gain != 0) return fail(HS_ERR_IO_GAIN);
    if (!(volts >= -10.0 && volts <= 10.0)) return fail(HS_ERR_IO_VALUE_OUT_OF_RANGE);
    fprintf(stderr, "AO%d = %.3f V\n", ch, volts);
    fflush(stderr);
    return 1;
}

int HS_WriteAO(void *h, int ch, int gain, float volts)
{
    BEGIN(h)
    ok = write_ao(ch, gain, volts);
    END
}

int HS_WriteAOHEX(void *h, int ch, int gain, int64_t code)
{
    BEGIN(h)
    if (code < 0 || code > 65535) ok = fail(HS_ERR_IO_VALUE_OUT_OF_RANGE);
    else ok = write_ao(ch, gain, (code - 32768) * 10.0 / 32768.0);
    END
}

/* ---- encoder: counts the pulses of HSDAQ_PULSE_HZ since it was cleared ---- */

static uint32_t pulses_since(const unit_t *u, double t0)
{
    return (uint32_t)(uint64_t)floor((now_s() - t0) * u->pulse_hz);
}

int HS_SetEncoderMode(void *h, int ch, int mode, int lpf, int xor_)
{
    BEGIN(h)
    if (ch != 0) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (mode < 0 || mode > 2 || lpf < 0 || lpf > 8 || xor_ < 0 || xor_ > 3) ok = fail(HS_ERR_INVALID_PARAMETER);
    else { u->enc_mode = mode; u->enc_lpf = lpf; u->enc_xor = xor_; }
    END
}

int HS_GetEncoderMode(void *h, int ch, int *mode, int *lpf, int *xor_)
{
    BEGIN(h)
    if (ch != 0) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else { *mode = u->enc_mode; *lpf = u->enc_lpf; *xor_ = u->enc_xor; }
    END
}

int HS_ReadEncoder(void *h, int ch, uint32_t *value)
{
    BEGIN(h)
    if (ch != 0) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else *value = pulses_since(u, u->enc_t0);
    END
}

int HS_ClearEncoder(void *h, int ch)
{
    BEGIN(h)
    if (ch != 0) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else u->enc_t0 = now_s();
    END
}

/* ---- counters count pulses, DI counters rising DI edges, from their initial value ---- */

uint32_t counter_at(const unit_t *u, int ch, double t)
{
    double d = t - u->cnt_t0[ch];
    return u->cnt_init[ch] + (uint32_t)(uint64_t)floor((d > 0 ? d : 0) * u->pulse_hz);
}

uint32_t dicnt_at(const unit_t *u, int ch)
{
    return u->dicnt_init[ch];       /* the wired DI is steady: no edges */
}

int HS_SetCounterConfig(void *h, uint32_t ch, uint32_t mode, uint32_t value, uint32_t reserved)
{
    BEGIN(h)
    if (ch >= COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else if (mode > 8) ok = fail(HS_ERR_INVALID_PARAMETER);
    else { u->cnt_mode[ch] = mode; u->cnt_init[ch] = value; u->cnt_t0[ch] = now_s(); }
    END
}

int HS_GetCounterConfig(void *h, uint32_t ch, uint32_t *mode, uint32_t *value, uint32_t *reserved)
{
    BEGIN(h)
    if (ch >= COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else { *mode = u->cnt_mode[ch]; *value = u->cnt_init[ch]; *reserved = 0; }
    END
}

int HS_GetCounter(void *h, uint32_t ch, uint32_t *value)
{
    BEGIN(h)
    if (ch >= COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else *value = counter_at(u, ch, now_s());
    END
}

int HS_GetCounterAll(void *h, uint32_t *values, uint32_t total)
{
    BEGIN(h)
    if (total > COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    for (uint32_t ch = 0; ok && ch < total; ch++) values[ch] = counter_at(u, ch, now_s());
    END
}

int HS_ClearCounter(void *h, uint32_t ch)
{
    BEGIN(h)
    if (ch >= COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else u->cnt_t0[ch] = now_s();
    END
}

int HS_ClearCounterALL(void *h)
{
    BEGIN(h)
    for (int ch = 0; ch < COUNTERS; ch++) u->cnt_t0[ch] = now_s();
    END
}

int HS_SetDICNTConfig(void *h, uint32_t ch, uint32_t mode, uint32_t value, uint32_t reserved)
{
    BEGIN(h)
    if (ch >= DI_COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else { u->dicnt_mode[ch] = mode; u->dicnt_init[ch] = value; }
    END
}

int HS_GetDICNTConfig(void *h, uint32_t ch, uint32_t *mode, uint32_t *value, uint32_t *reserved)
{
    BEGIN(h)
    if (ch >= DI_COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else { *mode = u->dicnt_mode[ch]; *value = u->dicnt_init[ch]; *reserved = 0; }
    END
}

int HS_GetDICNT(void *h, uint32_t ch, uint32_t *value)
{
    BEGIN(h)
    if (ch >= DI_COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    else *value = dicnt_at(u, ch);
    END
}

int HS_GetDICNTAll(void *h, uint32_t *values, uint32_t total)
{
    BEGIN(h)
    if (total > DI_COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    for (uint32_t ch = 0; ok && ch < total; ch++) values[ch] = dicnt_at(u, ch);
    END
}

int HS_ClearDICNT(void *h, uint32_t ch)
{
    BEGIN(h)
    if (ch >= DI_COUNTERS) ok = fail(HS_ERR_IO_CHANNEL_OUT_OF_RANGE);
    END
}

int HS_ClearDICNTALL(void *h)
{
    BEGIN(h)
    END
}

/* ---- configuration: values kept per (type, param), in int and string form ---- */

static int check_cfg(int type, int param)
{
    if (type < 0 || type >= CFG_TYPES || param < 0 || param >= CFG_PARAMS) return fail(HS_ERR_INVALID_PARAMETER);
    return 1;
}

void set_config(unit_t *u, int type, int param, int value)
{
    u->cfg_val[type][param] = value;
    snprintf(u->cfg_str[type][param], CFG_STR, "%d", value);
}

int HS_SetConfig(void *h, int type, int param, int value)
{
    BEGIN(h)
    ok = check_cfg(type, param);
    if (ok) set_config(u, type, param, value);
    END
}

int HS_GetConfig(void *h, int type, int param, int *value)
{
    BEGIN(h)
    ok = check_cfg(type, param);
    if (ok) *value = u->cfg_val[type][param];
    END
}

int HS_SetConfigString(void *h, int type, int param, const char *text, int *size)
{
    BEGIN(h)
    ok = check_cfg(type, param) && text && size && *size >= 0;
    if (!ok) fail(HS_ERR_INVALID_PARAMETER);
    else {
        char *s = u->cfg_str[type][param];
        int n = 0;
        while (n < *size && n < CFG_STR - 1 && text[n]) { s[n] = text[n]; n++; }
        s[n] = 0;
        u->cfg_val[type][param] = atoi(s);
    }
    END
}

int HS_GetConfigString(void *h, int type, int param, char *text, int *size)
{
    BEGIN(h)
    ok = check_cfg(type, param) && text && size && *size > 0;
    if (!ok) fail(HS_ERR_INVALID_PARAMETER);
    else {
        const char *s = u->cfg_str[type][param][0] ? u->cfg_str[type][param] : "0";
        snprintf(text, (size_t)*size, "%s", s);
        *size = (int)strlen(s);
    }
    END
}

/* ---- device ---- */

void HS_Reboot(void *h)
{
    unit_t *u = find_unit(h);
    if (!u) return;
    scan_stop(u);
    pthread_mutex_lock(&g_lock);
    unit_power_on(u);
    pthread_mutex_unlock(&g_lock);
}

int HS_Get_Module_Count(void *h, int16_t *count, uint8_t *slots)
{
    BEGIN(h)
    *count = 0;                     /* no expansion modules */
    END
}

/* The unit echoes a command's bytes back as its reply. */
int HS_SendRecv(void *h, const uint8_t *cmd, uint8_t *reply, int timeout)
{
    BEGIN(h)
    size_t n = cmd ? strnlen((const char *)cmd, 255) : 0;
    memset(reply, 0, 256);
    memcpy(reply, cmd, n);
    END
}

static const struct { uint32_t code; const char *text; } MESSAGES[] = {
    { 0, "The operation completed successfully." },
    { 1, "Unknown error." },
    { 0x13003, "Unknown module." },
    { 0x13004, "Invalid MAC address." },
    { 0x13006, "The function is not supported." },
    { 0x13007, "The module does not exist." },
    { 0x13009, "The function is called repeatedly." },
    { 0x1300A, "The handle is invalid." },
    { 0x1300B, "Device I/O control failed." },
    { 0x1300C, "A parameter is invalid." },
    { 0x1300D, "The SDK could not be loaded." },
    { 0x1300E, "Memory could not be allocated." },
    { 0x14008, "The memory size is invalid." },
    { 0x15001, "Invalid watchdog value." },
    { 0x15002, "The watchdog does not exist." },
    { 0x15003, "The watchdog base is not set." },
    { 0x15004, "The watchdog is set for OS startup." },
    { 0x17001, "Device checksum error." },
    { 0x17002, "Device read timeout." },
    { 0x17003, "Invalid device response." },
    { 0x17004, "The input is under the range." },
    { 0x17005, "The input exceeds the range." },
    { 0x17006, "The device could not be opened." },
    { 0x17008, "Invalid device value." },
    { 0x17009, "The device's internal buffer overflowed." },
    { 0x1700A, "Sending to the device failed." },
    { 0x1700B, "The data connection to the device failed." },
    { 0x18001, "The I/O is not supported." },
    { 0x18002, "Invalid I/O ID." },
    { 0x18003, "Invalid I/O slot." },
    { 0x18004, "Invalid I/O channel." },
    { 0x18005, "Invalid I/O gain." },
    { 0x18006, "Invalid interrupt mode." },
    { 0x18007, "The I/O value is out of range." },
    { 0x18008, "The I/O channel is out of range." },
    { 0x1800A, "The DO cannot be overwritten." },
    { 0x1800B, "The AO cannot be overwritten." },
    { 0x1800C, "Invalid operation mode." },
};

void HS_GetErrorMessage(uint32_t code, char *buffer)
{
    const char *text = "Unknown error code.";
    for (size_t i = 0; i < sizeof MESSAGES / sizeof MESSAGES[0]; i++)
        if (MESSAGES[i].code == code) text = MESSAGES[i].text;
    if (buffer) strcpy(buffer, text);
}
