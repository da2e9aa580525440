/* Stand-in for the ARM board and its USB link: the native ARMBoard.dll whose phRpc_H_* functions
   ARMBoard's LibAbS binds by name. It is not the maker's library and runs no hardware. It serves up to
   MAX_BOARDS boards (Open takes the next one not open; board n has the CPU serial number 00 .. 00 n)
   and each board keeps what it is given and answers from it: settings, I/O controls and lines,
   EEPROM, test program, DAQ values, and a plain device under test on the DUT link. That device
   answers each frame with the bytes it was sent; when it was started (VEN going high) with DWL_REQ
   high it is in download mode and answers each download frame (2-byte big-endian length, then
   data) with the status frame 00 01 <status>: 0 when the frame is whole and under 1024 bytes,
   1 (frame length error) otherwise. */
#define _POSIX_C_SOURCE 200809L
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define AB_OK 0
#define AB_NOK 1
#define NA 0xFFFFFFFFu          /* IoCtlOpt.NOT_APPLICABLE: no option value given */
#define MAX_BOARDS 8
#define BUFLEN 1200             /* ComDefs.USER_BUFLEN */
#define EELEN 4096
#define CFGLEN 255              /* EECommon.BUFLEN: configuration block at 0, its checksum after it */
#define LIB_VERSION 0x0100      /* host library (PCLIB_SWID) and board firmware (SWID) versions */
#define FW_VERSION 0x0100

/* values of ARMBoard's constant classes */
enum { IOF_OFF, IOF_I2C, IOF_SPI, IOF_UART };
enum { LOOPBACK = 64, SPI_AUTONSS = 65, RAWMODE = 66, SET_DLLMODE = 71, SET_I2C_ADDRESS = 73,
       CRC_ENABLE = 78, SET_LOGICAL_ID = 83, SET_SPEED = 86, WAIT = 87, GET_IRQLVL = 88, GET_SPEED = 92 };
enum { LINE_VEN = 4, LINE_DWL_REQ = 8 };
enum { ACT_LOW, ACT_HIGH, ACT_PULSE, ACT_SET, ACT_GET, ACT_CHDIR = 8 };
enum { DEVMODE_RESETCHECK_REBOOT = 1, DEVMODE_FLASHREQUEST_APP, DEVMODE_FLASHREQUEST_CT, DEVMODE_LAST = 5 };
enum { EE_READ_SEQ, EE_WRITE_PAGE };
enum { EECFG_AUTOLOAD = 2, EECFG_AUTOLOAD_SWITCH, EECFG_NO_AUTOLOAD, EECFG_LOAD, EECFG_STORE };

/* device status (IoStatus.CommStatus) of the last call */
enum { CS_OK, CS_TIMEOUT, CS_NOT_INIT, CS_PARAM, CS_NOT_RUNNING, CS_CFG_CHECKSUM, CS_COUNT };
static const char *cs_text[CS_COUNT] = { "no error", "timeout: no answer from the device",
    "DUT interface not initialised", "invalid parameter", "test program not running",
    "configuration block checksum mismatch" };

typedef struct { uint16_t cs, ci, ltx, lrx; uint8_t hs; } io_status_t;   /* LibAbS's IoStatusS */
typedef struct { uint8_t mn; uint32_t opt; } ctl_t;

typedef struct {
    int num;
    io_status_t st;
    uint16_t timeout, ans_len;
    uint8_t io_fn, addr, cpol, cpha, dev_mode, test_run, dev_dl, cfg_autoload;
    uint32_t speed, vref, line[256];
    int32_t dac, gain[2][4];
    ctl_t dev_ctl[256], host_ctl[256];
    uint8_t ee[EELEN], ans[BUFLEN], buf[BUFLEN], info[48];
} board_t;

static board_t *boards[MAX_BOARDS];

#define BOARD board_t *b = h; if (!b) return AB_NOK

static uint8_t done(board_t *b, uint16_t cs)
{
    b->st.cs = cs;
    b->st.hs = cs ? AB_NOK : AB_OK;
    if (cs) b->st.ci++;
    return b->st.hs;
}

static void wait_us(uint32_t us)
{
    struct timespec t = { us / 1000000, (long)(us % 1000000) * 1000 };
    nanosleep(&t, NULL);
}

/* ---- open, close, settings, info, error texts ---- */

uint8_t phRpc_H_Open(void **slot, const uint16_t *name, uint8_t len)
{
    (void)name; (void)len;
    for (int i = 0; i < MAX_BOARDS; i++) {
        board_t *b;
        if (boards[i] || !(b = calloc(1, sizeof *b))) continue;
        if (!__sync_bool_compare_and_swap(&boards[i], NULL, b)) { free(b); continue; }
        b->num = i;
        b->timeout = 1000;
        b->line[LINE_VEN] = 1;
        memset(b->ee, 0xFF, EELEN);
        for (int j = 0; j < 8; j++) b->gain[j / 4][j % 4] = 1;
        *slot = b;
        return AB_OK;
    }
    return AB_NOK;
}

uint8_t phRpc_H_Close(void **slot)
{
    board_t *b = *slot;
    if (!b) return AB_NOK;
    boards[b->num] = NULL;
    free(b);
    *slot = NULL;
    return AB_OK;
}

uint8_t phRpc_H_SetTimeout(void *h, uint16_t ms) { BOARD; b->timeout = ms; return done(b, CS_OK); }

uint8_t phRpc_H_SetCommParam(void *h) { BOARD; return done(b, CS_OK); }

uint8_t phRpc_H_GetCompatibilityInfo(void *h, uint8_t *level)
{
    BOARD;
    /* PH_RPC_H_COMPAT_ERROR / _WARNING / _OK: major versions differ / minor versions differ / same */
    *level = (LIB_VERSION >> 8) != (FW_VERSION >> 8) ? 0 : LIB_VERSION != FW_VERSION ? 1 : 2;
    return done(b, CS_OK);
}

uint8_t phRpc_H_GetLastError(void *h, io_status_t **st) { BOARD; *st = &b->st; return AB_OK; }

const char *phRpc_H_GetErrorText(const io_status_t *s)
{
    static char text[160];
    snprintf(text, sizeof text, "%s (device status 0x%04X, %u comm. dropouts)",
             s->cs < CS_COUNT ? cs_text[s->cs] : "unknown device status", s->cs, s->ci);
    return text;
}

const char *phRpc_H_GetHostErrorText(const io_status_t *s)
{
    static char text[96];
    snprintf(text, sizeof text, "%s (PC-lib status 0x%02X)",
             s->hs ? "the board refused the call" : "no error", s->hs);
    return text;
}

/* keeps the minor code and the option of one control; with no option given, answers the kept one */
static void keep_ctl(ctl_t *c, uint8_t mn, uint32_t *opt)
{
    c->mn = mn;
    if (*opt != NA) c->opt = *opt; else *opt = c->opt;
}

uint8_t phRpc_H_HostIoCtl(void *h, uint8_t mj, uint8_t mn, uint32_t *opt)
{
    BOARD;
    keep_ctl(&b->host_ctl[mj], mn, opt);
    return done(b, CS_OK);
}

static uint32_t dut_mode(board_t *b)   /* DutIoMode bit groups, from DutInit and DevIoCtl */
{
    uint32_t speed = b->speed / 50000 > 255 ? 255 : b->speed / 50000;
    return b->io_fn | (b->dev_ctl[SET_DLLMODE].opt & 7) << 4 | (uint32_t)(b->dev_ctl[LOOPBACK].mn == 1) << 7
         | (uint32_t)(b->dev_ctl[RAWMODE].mn == 1) << 8 | (uint32_t)(b->dev_ctl[SPI_AUTONSS].mn == 1) << 9
         | (uint32_t)b->cpol << 10 | (uint32_t)b->cpha << 11 | speed << 20
         | (uint32_t)(b->dev_ctl[CRC_ENABLE].mn == 1) << 30;
}

/* n: bytes already put in b->info, -1 to give the value as text, -2 for an unknown info type */
static uint8_t info(board_t *b, int n, uint32_t v, uint32_t *num, uint8_t **buf, uint8_t *len)
{
    if (n == -1) n = snprintf((char *)b->info, sizeof b->info, "%u", v);
    if (n == -2) n = 0, v = 0;
    *num = v;
    *buf = b->info;
    if (n < *len) *len = (uint8_t)n;
    return done(b, n ? CS_OK : CS_PARAM);
}

static int version_text(board_t *b, uint32_t v)
{
    return snprintf((char *)b->info, sizeof b->info, "%u.%u", v >> 8, v & 0xFF);
}

uint8_t phRpc_H_GetHostInfo(void *h, uint8_t type, uint32_t *num, uint8_t **buf, uint8_t *len)
{
    BOARD;
    return type == 0 ? info(b, version_text(b, LIB_VERSION), LIB_VERSION, num, buf, len)   /* PCLIB_SWID */
                     : info(b, -2, 0, num, buf, len);
}

uint8_t phRpc_H_GetDeviceInfo(void *h, uint8_t type, uint32_t *num, uint8_t **buf, uint8_t *len)
{
    BOARD;
    switch (type) {
    case 0: memset(b->info, 0, 16); b->info[15] = (uint8_t)(b->num + 1);       /* CPUSNR */
            return info(b, 16, b->num + 1, num, buf, len);
    case 3: return info(b, -1, dut_mode(b), num, buf, len);                   /* SERIAL_HOST_MODE */
    case 5: return info(b, version_text(b, FW_VERSION), FW_VERSION, num, buf, len);   /* SWID */
    case 6: return info(b, -1, b->dev_ctl[SET_LOGICAL_ID].opt, num, buf, len); /* LOGICAL_ID */
    default: return info(b, -2, 0, num, buf, len);
    }
}

uint8_t phRpc_H_GetDeviceCtInfo(void *h, uint8_t type, uint32_t *num, uint8_t **buf, uint8_t *len)
{
    BOARD;
    switch (type) {
    case 0: return info(b, -1, b->dev_mode == DEVMODE_FLASHREQUEST_APP       /* RUNNING: 1 boot, 0 main */
                              || b->dev_mode == DEVMODE_FLASHREQUEST_CT, num, buf, len);
    case 5: return info(b, -1, FW_VERSION >> 8, num, buf, len);               /* MAJOR_VERSION */
    case 6: return info(b, -1, FW_VERSION & 0xFF, num, buf, len);             /* MINOR_VERSION */
    default: return info(b, -2, 0, num, buf, len);
    }
}

/* ---- device mode, diagnostics, EEPROM, test program ---- */

uint8_t phRpc_H_CtrlDeviceDiag(void *h, uint8_t **buf, uint16_t *len, uint8_t job)
{
    BOARD;
    if (!*buf) { *buf = b->buf; *len = 0; }
    return done(b, job == 0 ? CS_OK : CS_PARAM);   /* DIAGNOSTIC_RESPONSIVENESS: the request comes back */
}

uint8_t phRpc_H_SetDeviceMode(void *h, uint8_t mode)
{
    BOARD;
    if (mode > DEVMODE_LAST) return done(b, CS_PARAM);
    b->dev_mode = mode;
    if (mode == DEVMODE_RESETCHECK_REBOOT) b->test_run = 0;   /* a reboot ends the test program */
    return done(b, CS_OK);
}

uint8_t phRpc_H_EE(void *h, uint8_t cmd, uint16_t addr, uint8_t **buf, uint8_t *len)
{
    BOARD;
    if (cmd == EE_READ_SEQ) *buf = b->ee + (addr < EELEN ? addr : 0);
    if (cmd > EE_WRITE_PAGE || !*buf || addr + *len > EELEN) { *len = 0; return done(b, CS_PARAM); }
    if (cmd == EE_WRITE_PAGE) memcpy(b->ee + addr, *buf, *len);
    return done(b, CS_OK);
}

static uint16_t cfg_checksum(board_t *b)
{
    uint16_t sum = 0;
    for (int i = 0; i < CFGLEN; i++) sum += b->ee[i];
    return sum;
}

uint8_t phRpc_H_EECfg(void *h, uint8_t cmd)
{
    BOARD;
    uint16_t sum = cfg_checksum(b);
    switch (cmd) {
    case EECFG_AUTOLOAD: case EECFG_AUTOLOAD_SWITCH: case EECFG_NO_AUTOLOAD:
        b->cfg_autoload = cmd;
        return done(b, CS_OK);
    case EECFG_LOAD:
        return done(b, (b->ee[CFGLEN] << 8 | b->ee[CFGLEN + 1]) == sum ? CS_OK : CS_CFG_CHECKSUM);
    case EECFG_STORE:
        b->ee[CFGLEN] = (uint8_t)(sum >> 8);
        b->ee[CFGLEN + 1] = (uint8_t)sum;
        return done(b, CS_OK);
    default:
        return done(b, CS_PARAM);
    }
}

uint8_t phRpc_H_StartTestSw(void *h, uint32_t param, uint8_t *status)
{
    BOARD;
    (void)param;
    *status = b->test_run;   /* 1: already running */
    b->test_run = 1;
    return done(b, *status ? CS_PARAM : CS_OK);
}

uint8_t phRpc_H_StopTestSw(void *h, uint8_t *status)
{
    BOARD;
    *status = !b->test_run;  /* 1: was not running */
    b->test_run = 0;
    return done(b, *status ? CS_NOT_RUNNING : CS_OK);
}

/* the test program answers what it is sent, in the same buffer */
uint8_t phRpc_H_DataExchangeTestSw(void *h, uint8_t **buf, uint16_t *tx_len, uint16_t *rx_len)
{
    BOARD;
    if (!b->test_run || !*buf) { *rx_len = 0; return done(b, b->test_run ? CS_PARAM : CS_NOT_RUNNING); }
    if (*tx_len < *rx_len) *rx_len = *tx_len;
    return done(b, CS_OK);
}

/* ---- DUT link and the device under test ---- */

uint8_t phRpc_H_DutInit(void *h, uint8_t io_fn, uint8_t addr, uint32_t speed, uint8_t cpol, uint8_t cpha)
{
    BOARD;
    if (io_fn > IOF_UART) return done(b, CS_PARAM);
    b->io_fn = io_fn; b->addr = addr; b->speed = speed; b->cpol = cpol & 1; b->cpha = cpha & 1;
    b->ans_len = 0;
    return done(b, CS_OK);
}

uint8_t phRpc_H_DutGetMode(void *h, uint32_t *mode) { BOARD; *mode = dut_mode(b); return done(b, CS_OK); }

/* the device takes one frame and prepares its answer */
static void dut_take(board_t *b, const uint8_t *f, uint16_t n)
{
    b->st.ltx = n;
    if (b->dev_ctl[LOOPBACK].mn != 1 && !b->line[LINE_VEN]) return;   /* device powered off */
    if (b->dev_ctl[LOOPBACK].mn != 1 && b->dev_dl) {
        b->ans[0] = 0; b->ans[1] = 1;
        b->ans[2] = !(n >= 2 && (f[0] << 8 | f[1]) == n - 2 && n - 2 < 1024);
        b->ans_len = 3;
        return;
    }
    b->ans_len = n > BUFLEN ? BUFLEN : n;
    memmove(b->ans, f, b->ans_len);
}

/* reads up to *len bytes of the device's answer; what is left stays for the next read */
static uint8_t dut_give(board_t *b, uint8_t **buf, uint16_t *len)
{
    if (!*buf) { *buf = b->buf; if (*len > BUFLEN) *len = BUFLEN; }
    if (!b->ans_len) { wait_us(b->timeout * 1000u); *len = b->st.lrx = 0; return done(b, CS_TIMEOUT); }
    if (*len > b->ans_len) *len = b->ans_len;
    memcpy(*buf, b->ans, *len);
    b->ans_len -= *len;
    memmove(b->ans, b->ans + *len, b->ans_len);
    b->st.lrx = *len;
    return done(b, CS_OK);
}

uint8_t phRpc_H_DutTx(void *h, uint8_t **buf, uint16_t *len)
{
    BOARD;
    if (b->io_fn == IOF_OFF) return done(b, CS_NOT_INIT);
    if (!*buf) return done(b, CS_PARAM);
    dut_take(b, *buf, *len);
    return done(b, CS_OK);
}

uint8_t phRpc_H_DutRx(void *h, uint8_t **buf, uint16_t *len)
{
    BOARD;
    if (b->io_fn == IOF_OFF) { *len = 0; return done(b, CS_NOT_INIT); }
    return dut_give(b, buf, len);
}

uint8_t phRpc_H_DutTRx(void *h, uint8_t **buf, uint16_t *tx_len, uint16_t *rx_len)
{
    BOARD;
    if (b->io_fn == IOF_OFF || !*buf) { *rx_len = 0; return done(b, *buf ? CS_NOT_INIT : CS_PARAM); }
    dut_take(b, *buf, *tx_len);
    return dut_give(b, buf, rx_len);
}

/* minimal I/O mode: the board talks to the device at the alternate address and hands back the old one */
uint8_t phRpc_H_DutSetMinIOMode(void *h, uint8_t *alt_addr, uint8_t on)
{
    BOARD;
    uint8_t old = b->addr;
    (void)on;
    if (b->io_fn != IOF_I2C) return done(b, CS_PARAM);
    b->addr = *alt_addr;
    *alt_addr = old;
    return done(b, CS_OK);
}

/* ---- device I/O controls and lines ---- */

uint8_t phRpc_H_DevIoCtl(void *h, uint8_t mj, uint8_t mn, uint32_t *opt)
{
    BOARD;
    uint32_t given = *opt;
    keep_ctl(&b->dev_ctl[mj], mn, opt);
    switch (mj) {
    case SET_SPEED: if (given != NA) b->speed = given; break;
    case GET_SPEED: *opt = b->speed; break;
    case SET_I2C_ADDRESS: if (given != NA) b->addr = (uint8_t)given; break;
    case WAIT: if (given != NA) wait_us(given); break;
    case GET_IRQLVL: *opt = b->ans_len != 0; break;   /* the device raises IRQ while it has an answer */
    }
    return done(b, CS_OK);
}

static void set_line(board_t *b, uint8_t line, uint32_t v)
{
    if (line == LINE_VEN && !v) b->ans_len = 0;
    if (line == LINE_VEN && v && !b->line[line]) {    /* the device starts and reads DWL_REQ */
        b->dev_dl = b->line[LINE_DWL_REQ] != 0;
        b->ans_len = 0;
    }
    b->line[line] = v;
}

uint8_t phRpc_H_DevIoLineCtl(void *h, uint8_t line, uint8_t act, uint32_t *opt)
{
    BOARD;
    uint32_t v = b->line[line];
    switch (act) {
    case ACT_LOW: case ACT_HIGH: set_line(b, line, act); break;
    case ACT_PULSE: set_line(b, line, !v); if (*opt != NA) wait_us(*opt); set_line(b, line, v); break;
    case ACT_SET: set_line(b, line, *opt); break;
    case ACT_GET: *opt = v; break;
    default: if (act > ACT_CHDIR) return done(b, CS_PARAM);
    }
    return done(b, CS_OK);
}

/* ---- analog I/O: the ADC reads back the DAC output, or VREF on channel 0 ---- */

uint8_t phRpc_H_AdcGetValue(void *h, uint8_t ch, int32_t *v)
{
    BOARD;
    if (ch >= 4) return done(b, CS_PARAM);
    *v = ch == 0 ? (int32_t)b->vref : b->dac;
    return done(b, CS_OK);
}

uint8_t phRpc_H_DacSetValue(void *h, uint8_t ch, int32_t v)
{
    BOARD;
    if (ch >= 1) return done(b, CS_PARAM);
    b->dac = v;
    return done(b, CS_OK);
}

/* a wave's mean level is its offset, and that is what the ADC reads */
uint8_t phRpc_H_DacSetWave(void *h, uint8_t ch, uint8_t type, uint32_t freq, int32_t ampl, int32_t offset)
{
    (void)type; (void)freq; (void)ampl;
    return phRpc_H_DacSetValue(h, ch, offset);
}

uint8_t phRpc_H_DaqGetVRef(void *h, uint32_t *v) { BOARD; *v = b->vref; return done(b, CS_OK); }

uint8_t phRpc_H_DaqSetVRef(void *h, uint32_t v) { BOARD; b->vref = v; return done(b, CS_OK); }

uint8_t phRpc_H_DaqSetGain(void *h, uint8_t hw, uint8_t ch, int32_t gain)
{
    BOARD;
    if (hw > 1 || ch >= 4) return done(b, CS_PARAM);
    b->gain[hw][ch] = gain;
    return done(b, CS_OK);
}

uint8_t phRpc_H_DaqGetGain(void *h, uint8_t hw, uint8_t ch, int32_t *gain)
{
    BOARD;
    if (hw > 1 || ch >= 4) return done(b, CS_PARAM);
    *gain = b->gain[hw][ch];
    return done(b, CS_OK);
}
