/* Stand-in for the firmware-download library: the native DownloadLib.dll whose phLibDl_* functions
   DownloadLibNet's LibDlS binds by name. It is not the maker's library; it has only the functions the tool
   reaches. SendCheckResponse frames the data it is given (2-byte big-endian length, then data),
   sends the frame through the Tx delegate, reads the answer through the Rx delegate (both handed
   over by SetDelegates) and checks it: the device answers a status frame 00 01 <status>, status 0
   meaning the frame was taken. Any other answer fails, with a readable exception string. */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FRAME_MAX 4096

typedef uint8_t (*txrx_fn)(void *ctx, uint8_t **buf, uint16_t *len);   /* LibDlS.CbTxRx */

typedef struct {
    txrx_fn tx, rx;
    void *ctx;
    uint8_t os_ver;
    uint32_t frames;
    char err[160];
    uint8_t frame[FRAME_MAX + 2], ans[FRAME_MAX];
} dl_t;

static char sw_id[] = "DownloadLib stand-in 1.0";
static char no_handle[] = "invalid library handle";

static uint8_t fail(dl_t *d, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(d->err, sizeof d->err, fmt, ap);
    va_end(ap);
    return 1;
}

uint8_t phLibDl_Open(void **slot, uint8_t os_ver)
{
    dl_t *d = calloc(1, sizeof *d);
    if (!d) return 1;
    d->os_ver = os_ver;
    *slot = d;
    return 0;
}

uint8_t phLibDl_Close(dl_t *d)
{
    if (!d) return 1;
    free(d);
    return 0;
}

uint8_t phLibDl_SetDelegates(dl_t *d, txrx_fn tx, txrx_fn rx, void *ctx)
{
    if (!d) return 1;
    d->tx = tx; d->rx = rx; d->ctx = ctx;
    return tx && rx ? 0 : fail(d, "SetDelegates: a Tx or Rx delegate is missing");
}

uint8_t phLibDl_GetExceptionString(dl_t *d, char **msg, uint16_t *len)
{
    *msg = d ? d->err : no_handle;
    *len = (uint16_t)strlen(*msg);
    return 0;
}

uint8_t phLibDl_GetSwId(char **msg, uint16_t *len)
{
    *msg = sw_id;
    *len = (uint16_t)strlen(sw_id);
    return 0;
}

uint8_t phLibDl_SendCheckResponse(dl_t *d, const uint8_t *data, uint16_t len)
{
    uint8_t *p, rc;
    uint16_t n;
    if (!d) return 1;
    d->err[0] = 0;
    if (!d->tx || !d->rx) return fail(d, "SendCheckResponse: no Tx/Rx delegates set");
    if (len > FRAME_MAX) return fail(d, "frame of %u bytes exceeds %u bytes", len, FRAME_MAX);
    d->frames++;
    d->frame[0] = (uint8_t)(len >> 8);
    d->frame[1] = (uint8_t)len;
    memcpy(d->frame + 2, data, len);
    p = d->frame;
    n = (uint16_t)(len + 2);
    if ((rc = d->tx(d->ctx, &p, &n)) != 0)
        return fail(d, "frame %u: sending failed, board status %u", d->frames, rc);
    p = d->ans;
    n = sizeof d->ans;
    if ((rc = d->rx(d->ctx, &p, &n)) != 0)
        return fail(d, "frame %u: no answer, board status %u", d->frames, rc);
    if (n != 3 || p[0] != 0 || p[1] != 1)
        return fail(d, "frame %u: answer of %u bytes is no status frame", d->frames, n);
    if (p[2] != 0)
        return fail(d, "frame %u: device answered status 0x%02X (%s)", d->frames, p[2],
                    p[2] == 1 ? "frame length error" : "unknown status");
    return 0;
}
