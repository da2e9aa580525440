/* Stand-in for the reader library ObsariaRdLib.dll and the front-end chip behind it, with one card
   in its field. It is not the maker's library and drives no hardware: the functions that BraviNor's
   wrappers bind work on a small model of the chip, and the card answers the frames it is sent.

   The bus (phbalReg_Abend_*) opens the board library it is handed (phRpc_H_Open / _Close); a
   board opened by OpenPort powers up a chip in its first state (factory EEPROM and RF
   configurations), and every chip call needs that board open. The chip keeps 32-bit registers by
   address (register 0 bit 0x100 is soft reset: all registers back to 0, field off; with GPIO3 set
   as output in register 0x05, bit 2 of register 0x07 switches the RF field; register 0x1D bit 17
   shows the field), 256 EEPROM bytes, RF configurations (records of 5 bytes: register address,
   32-bit value LSB first) per protocol index: TX 0x00..0x0D hold registers 0x16 0x18 0x19 0x20,
   RX 0x80..0x8D hold 0x11 0x12 0x1A 0x22, each first set to (index << 8 | address).
   LoadRfConfiguration copies a TX and an RX configuration into the registers and chooses the
   protocol the chip speaks (TX 0-3 type A, 4-7 type B, 8-9 FeliCa, 0x0D-0x0E ISO 15693), as
   ApplyProtocolSettings does for a card type (1 A, 2 B, 3 FeliCa, 4 ISO 15693). LPCD settings
   are kept; an LPCD run finds the card when there is one.

   The card in the field is one setting: the environment variable PN5180_CARD, or what a test
   hands to phStub_SetCard(text) (NULL: back to the variable). Format, hex bytes as the card
   sends them:
       A:<UID, 4, 7 or 10 bytes>[:<DESFire AIDs, 3 bytes each, at most 28>]   ISO 14443 type A
       B:<PUPI, 4 bytes>[:<DESFire AIDs>]                                       ISO 14443 type B
       F:<IDm 8 bytes><PMm 8 bytes>                                             FeliCa
       V:<UID, 8 bytes>[:<block data, 4 bytes a block, at most 64 blocks>]      ISO 15693
   e.g. PN5180_CARD=A:04112233445566:010000020000. Unset, empty or malformed: no card. A changed
   setting puts a new card, idle, in the field.
   The card answers only while the field is on and the chip speaks its protocol: REQA / WUPA,
   anticollision and select by cascade level, HLTA, RATS / PPS; REQB / WUPB, ATTRIB; FeliCa
   polling; ISO 15693 inventory (1 or 16 slots, EOF for the next slot), read single block,
   custom inventory read (0xA0 / 0xA1, maker code 04). At layer 4 (types A and B) it answers
   the DESFire command GetApplicationIDs (0x6A) with 00 and its AIDs, every other command with
   1C, and S(DESELECT).
   No answer is the time-out error 0x0201 (HAL component, TIMEOUT). */
#define _POSIX_C_SOURCE 200809L
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* status: component in the high byte, error in the low byte (BraviNor's Status_t) */
enum { C_BAL = 1, C_HAL, C_P4, C_MIFARE, C_SLI, C_MFDF = 0x12 };
enum { TIMEOUT = 1, INVALID = 0x21, UNSUPPORTED, USE_COND, CARD_ERROR = 0x80 };
#define ERR(c, e) ((uint16_t)((c) << 8 | (e)))
#define CHECK(x) do { uint16_t s_ = (x); if (s_) return s_; } while (0)

/* parameter blocks, as BraviNor's DataParams_t lay them out (Pack = 1) */
#pragma pack(push, 1)
typedef struct { uint16_t wId; void *lib, *dutTx, *dutRx, *dutInfo, *dutIoCtl, *board, *lpcId, *irqThread;
                 uint32_t threadId; uint8_t stop; void *mutex; } bal_t;
typedef struct { uint16_t wId; uint8_t conn, rfca; bal_t *bal; void *keyStore, *tx; uint16_t txSize, txLen;
                 void *rx; uint16_t rxSize, rxLen; } hal_t;
typedef struct { uint16_t wId; hal_t *hal; } pal_t;
typedef struct { uint16_t wId; hal_t *hal; uint8_t uid[10], uidLen, uidComplete; } p3a_t;
typedef struct { uint16_t wId; hal_t *hal; pal_t *p4; } mifare_t;
typedef struct { uint16_t wId; mifare_t *mifare; } mfdf_t;
typedef struct { uint16_t wId; hal_t *hal; uint8_t idm[8], pmm[8], rd[2], valid, len, rc, frames; } felica_t;
typedef struct { uint16_t wId; hal_t *hal; uint16_t info; uint8_t flags, uid[8], uidBits; } sli_t;
typedef struct { uint16_t wId; sli_t *sli; } i15693_t;
#pragma pack(pop)

#define INIT(dp, size, comp) do { if (!(dp) || (size) < sizeof *(dp)) return ERR(comp, INVALID); \
                                  (dp)->wId = (comp) << 8 | 1; } while (0)

/* ---- the chip ---- */

static struct {
    uint32_t reg[256];
    uint8_t ee[256], rf[256][4][5], rfn[256];   /* RF configurations: records and their count */
    uint16_t cfg[16], lpcd[4];                   /* HAL settings 1..9; LPCD settings 0x70..0x73 */
    uint8_t field, proto, blk, testbus[8];       /* blk: ISO 14443-4 block number of the reader */
} chip;

static uint8_t rxbuf[300], cfgbuf[4 * 5], execbuf[262];

/* ---- the card ---- */

enum { IDLE, READY, ACTIVE, HALT, LAYER4 };
static struct {
    char set[1024];
    char type;
    uint8_t id[16], idlen, data[256], pend[32], pendlen;
    int datalen, state, slot;   /* slot: EOFs to go before it answers a 16-slot inventory */
} card;
static char *set_by_test;
static int test_set;

static int nibble(char c)
{
    c = (char)(c >= 'A' && c <= 'F' ? c | 0x20 : c);
    return c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : -1;
}

/* hex bytes from s up to end: their count, or -1 when malformed or more than max */
static int hex(const char *s, const char *end, uint8_t *out, int max)
{
    int n = 0;
    for (; s + 1 < end && n < max; s += 2, n++) {
        if (nibble(s[0]) < 0 || nibble(s[1]) < 0) return -1;
        out[n] = (uint8_t)(nibble(s[0]) << 4 | nibble(s[1]));
    }
    return s == end ? n : -1;
}

/* reads the card setting again when it changed; a malformed one is no card */
static void card_sync(void)
{
    const char *s = test_set ? set_by_test : getenv("PN5180_CARD");
    if (!s) s = "";
    if (!strcmp(s, card.set)) return;
    memset(&card, 0, sizeof card);
    strncpy(card.set, s, sizeof card.set - 1);
    const char *id = strchr(s, ':'), *data = id ? strchr(id + 1, ':') : NULL, *end = s + strlen(s);
    if (!id || id != s + 1) return;
    int n = hex(id + 1, data ? data : end, card.id, 16), m = data ? hex(data + 1, end, card.data, 256) : 0;
    char t = (char)(s[0] & ~0x20);
    int ok = m >= 0 && ((t == 'A' && (n == 4 || n == 7 || n == 10) && m % 3 == 0 && m <= 84)
             || (t == 'B' && n == 4 && m % 3 == 0 && m <= 84) || (t == 'F' && n == 16 && !data)
             || (t == 'V' && n == 8 && m % 4 == 0));
    if (!ok) return;
    card.type = t; card.idlen = (uint8_t)n; card.datalen = m;
}

void phStub_SetCard(const char *text)
{
    free(set_by_test);
    set_by_test = text ? strdup(text) : NULL;
    test_set = text != NULL;
}

static int bit(const uint8_t *p, int i) { return p[i >> 3] >> (i & 7) & 1; }

/* type A: the 4 UID bytes of a cascade level and their BCC; 0 past the last level */
static int a_level(int lvl, uint8_t cl[5])
{
    int levels = card.idlen == 4 ? 1 : card.idlen == 7 ? 2 : 3;
    if (lvl < 0 || lvl >= levels) return 0;
    if (lvl < levels - 1) { cl[0] = 0x88; memcpy(cl + 1, card.id + 3 * lvl, 3); }
    else memcpy(cl, card.id + 3 * lvl, 4);
    cl[4] = cl[0] ^ cl[1] ^ cl[2] ^ cl[3];
    return lvl < levels - 1 ? 1 : 2;
}

/* layer 4 (types A and B): I-blocks without chaining carry DESFire commands; S(DESELECT) */
static int card_l4(const uint8_t *f, int n, uint8_t *r)
{
    if (n == 1 && f[0] == 0xC2) { card.state = HALT; r[0] = 0xC2; return 1; }
    if (n < 1 || (f[0] & 0xF2) != 0x02) return -1;
    int h = 1 + !!(f[0] & 0x08) + !!(f[0] & 0x04);   /* PCB, then CID and NAD if flagged */
    if (n <= h) return -1;
    memcpy(r, f, h);
    if (f[h] != 0x6A) { r[h] = 0x1C; return h + 1; }   /* GetApplicationIDs, else unknown command */
    r[h] = 0x00;
    memcpy(r + h + 1, card.data, card.datalen);
    return h + 1 + card.datalen;
}

static int card_a(const uint8_t *f, int n, uint8_t *r)
{
    uint8_t cl[5];
    if (n == 1 && (f[0] == 0x52 || (f[0] == 0x26 && card.state != HALT))) {   /* WUPA, REQA */
        card.state = READY;
        r[0] = (uint8_t)((card.idlen == 4 ? 0 : card.idlen == 7 ? 1 : 2) << 6 | 0x04);
        r[1] = 0x00;
        return 2;
    }
    if (card.state == READY && n >= 2 && (f[0] == 0x93 || f[0] == 0x95 || f[0] == 0x97)) {
        int level = a_level((f[0] - 0x93) / 2, cl), last = level == 2;
        if (!level) return -1;
        if (f[1] == 0x70) {                                                       /* SELECT */
            if (n != 7 || memcmp(f + 2, cl, 5)) return -1;
            if (last) card.state = ACTIVE;
            r[0] = last ? 0x20 : 0x04;
            return 1;
        }
        int bits = ((f[1] >> 4) - 2) * 8 + (f[1] & 7);                           /* ANTICOLLISION */
        if (f[1] < 0x20 || bits > 32 || n < 2 + (bits + 7) / 8) return -1;
        for (int i = 0; i < bits; i++)
            if (bit(f + 2, i) != bit(cl, i)) return -1;
        memcpy(r, cl + bits / 8, 5 - bits / 8);
        return 5 - bits / 8;
    }
    if (card.state == ACTIVE && n == 2 && f[0] == 0x50 && f[1] == 0x00) { card.state = HALT; return -1; }
    if (card.state == ACTIVE && n == 2 && f[0] == 0xE0) {                         /* RATS */
        static const uint8_t ats[] = { 0x05, 0x78, 0x77, 0x81, 0x02 };
        card.state = LAYER4;
        memcpy(r, ats, sizeof ats);
        return sizeof ats;
    }
    if (card.state == LAYER4 && n == 3 && (f[0] & 0xF0) == 0xD0) { r[0] = f[0]; return 1; }   /* PPS */
    return card.state == LAYER4 ? card_l4(f, n, r) : -1;
}

static int card_b(const uint8_t *f, int n, uint8_t *r)
{
    if (n == 3 && f[0] == 0x05 && f[1] == 0x00 && (card.state != HALT || f[2] & 0x08)) {   /* REQB, WUPB */
        static const uint8_t rest[] = { 0, 0, 0, 0, 0x00, 0x81, 0x81, 0x00 };   /* app data, protocol info */
        card.state = READY;
        r[0] = 0x50;
        memcpy(r + 1, card.id, 4);
        memcpy(r + 5, rest, sizeof rest);
        return f[2] & 0x10 ? 13 : 12;
    }
    if (card.state == READY && n == 9 && f[0] == 0x1D && !memcmp(f + 1, card.id, 4)) {   /* ATTRIB */
        card.state = LAYER4;
        r[0] = f[8] & 0x0F;   /* MBLI 0, CID */
        return 1;
    }
    return card.state == LAYER4 ? card_l4(f, n, r) : -1;
}

static uint64_t le64(const uint8_t *p, int n)
{
    uint64_t v = 0;
    while (n--) v = v << 8 | p[n];
    return v;
}

/* the blocks asked for, each after its security status when the option flag is set; -1 when
   they are not all there */
static int v_blocks(uint8_t flags, int first, int count, uint8_t *r)
{
    if (first + count > card.datalen / 4 || count < 1) return -1;
    int k = 0;
    for (int b = first; b < first + count; b++) {
        if (flags & 0x40) r[k++] = 0x00;   /* block security status: not locked */
        memcpy(r + k, card.data + 4 * b, 4);
        k += 4;
    }
    return k;
}

static int card_v(const uint8_t *f, int n, uint8_t *r, int in_slot)
{
    if (n == 0) {   /* EOF: the next slot of a 16-slot inventory */
        if (card.slot <= 0 || --card.slot) return -1;
        return card_v(card.pend, card.pendlen, r, 1);
    }
    if (n < 2) return -1;
    uint8_t flags = f[0], cmd = f[1];
    int p = 2, k;
    if (flags & 0x04) {   /* inventory: 0x01, or inventory read 0xA0 / 0xA1 with maker code 04 */
        if (cmd != 0x01 && !((cmd == 0xA0 || cmd == 0xA1) && n > 2 && f[p++] == 0x04)) return -1;
        if (flags & 0x10 && (n <= p || f[p++] != 0x00)) return -1;   /* the card's AFI is 0 */
        if (n <= p) return -1;
        int mlen = f[p++], mbytes = (mlen + 7) / 8;
        if (mlen > 64 || n < p + mbytes) return -1;
        uint64_t uid = le64(card.id, 8), mask = mlen ? ~0ULL >> (64 - mlen) : 0;
        if ((uid ^ le64(f + p, mbytes)) & mask) return -1;
        p += mbytes;
        if (!(flags & 0x20) && !in_slot && mlen <= 60 && (uid >> mlen & 0xF)) {   /* 16 slots */
            card.slot = (int)(uid >> mlen & 0xF);
            card.pendlen = (uint8_t)(n < 32 ? n : 32);
            memcpy(card.pend, f, card.pendlen);
            return -1;
        }
        r[0] = 0x00;
        if (cmd == 0x01) { r[1] = 0x00; memcpy(r + 2, card.id, 8); return 10; }   /* DSFID 0, UID */
        if (n < p + 2) return -1;
        memcpy(r + 1, card.id + mlen / 8, 8 - mlen / 8);
        k = v_blocks(flags, f[p], f[p + 1] + 1, r + 9 - mlen / 8);
        if (k >= 0) return 9 - mlen / 8 + k;
        r[0] = 0x01; r[1] = 0x10;   /* block not available */
        return 2;
    }
    if (flags & 0x20) {   /* addressed */
        if (n < 10 || memcmp(f + 2, card.id, 8)) return -1;
        p = 10;
    }
    if (cmd != 0x20 || n <= p) { r[0] = 0x01; r[1] = 0x01; return 2; }   /* command not supported */
    r[0] = 0x00;
    k = v_blocks(flags, f[p], 1, r + 1);
    if (k >= 0) return 1 + k;
    r[0] = 0x01; r[1] = 0x10;
    return 2;
}

static int card_answer(const uint8_t *f, int n, uint8_t *r)
{
    switch (card.type) {
    case 'A': return card_a(f, n, r);
    case 'B': return card_b(f, n, r);
    case 'V': return card_v(f, n, r, 0);
    case 'F':   /* polling: LEN 06, 00, system code, request code, time slot */
        if (n != 6 || f[0] != 6 || f[1] != 0x00) return -1;
        r[0] = 18; r[1] = 0x01;
        memcpy(r + 2, card.id, 16);
        return 18;
    }
    return -1;
}

/* ---- chip model ---- */

static void set_field(int on)
{
    if (!on) { card.state = IDLE; card.slot = 0; }
    chip.field = (uint8_t)!!on;
}

static void regs_reset(void)
{
    memset(chip.reg, 0, sizeof chip.reg);
    chip.proto = 0;
    set_field(0);
}

static void power_up(void)
{
    static const uint8_t tx[] = { 0x16, 0x18, 0x19, 0x20 }, rx[] = { 0x11, 0x12, 0x1A, 0x22 };
    memset(&chip, 0, sizeof chip);
    regs_reset();
    for (int i = 0; i <= 0x0D; i++)
        for (int k = 0; k < 2; k++) {
            int idx = i | k << 7;
            chip.rfn[idx] = 4;
            for (int j = 0; j < 4; j++) {
                uint32_t v = (uint32_t)idx << 8 | (k ? rx : tx)[j];
                chip.rf[idx][j][0] = (k ? rx : tx)[j];
                for (int b = 0; b < 4; b++) chip.rf[idx][j][1 + b] = (uint8_t)(v >> 8 * b);
            }
        }
}

static void write_reg(uint8_t a, uint32_t v)
{
    if (a == 0 && v & 0x100) { regs_reset(); return; }   /* soft reset */
    chip.reg[a] = v;
    if (a == 0x07 && chip.reg[0x05] & 0x04) set_field(v & 0x04);   /* GPIO3 output drives the field */
}

/* a chip call reaches the chip only through an open board */
static uint16_t chip_ready(const hal_t *h)
{
    return h && h->bal && h->bal->board ? 0 : ERR(C_BAL, USE_COND);
}

/* one frame to the card in the field and its answer, in rxbuf */
static uint16_t rf_exchange(const hal_t *h, const uint8_t *tx, int n, uint8_t **rx, uint16_t *rxlen)
{
    CHECK(chip_ready(h));
    card_sync();
    *rx = rxbuf;
    *rxlen = 0;
    int m = chip.field && card.type && card.type == chip.proto ? card_answer(tx, n, rxbuf) : -1;
    if (m < 0) return ERR(C_HAL, TIMEOUT);
    *rxlen = (uint16_t)m;
    return 0;
}

/* ---- bus ---- */

typedef uint8_t (*open_fn)(void **, const uint16_t *, uint8_t);
typedef uint8_t (*close_fn)(void **);

uint16_t phbalReg_Abend_Init(bal_t *dp, uint16_t size, const char *board_lib)
{
    INIT(dp, size, C_BAL);
    dp->lib = board_lib ? dlopen(board_lib, RTLD_NOW) : NULL;
    return dp->lib && dlsym(dp->lib, "phRpc_H_Open") && dlsym(dp->lib, "phRpc_H_Close") ? 0 : ERR(C_BAL, INVALID);
}

uint16_t phbalReg_OpenPort(bal_t *dp)
{
    open_fn open = dp && dp->lib ? (open_fn)dlsym(dp->lib, "phRpc_H_Open") : NULL;
    if (!open || dp->board) return ERR(C_BAL, USE_COND);
    if (open(&dp->board, NULL, 0) || !dp->board) { dp->board = NULL; return ERR(C_BAL, TIMEOUT); }   /* no board free */
    power_up();
    return 0;
}

uint16_t phbalReg_ClosePort(bal_t *dp)
{
    close_fn close = dp && dp->lib ? (close_fn)dlsym(dp->lib, "phRpc_H_Close") : NULL;
    if (!close || !dp->board) return ERR(C_BAL, USE_COND);
    close(&dp->board);
    dp->board = NULL;
    set_field(0);
    return 0;
}

uint16_t phbalReg_Abend_ResetChip(bal_t *dp)
{
    if (!dp || !dp->board) return ERR(C_BAL, USE_COND);
    regs_reset();
    return 0;
}

uint16_t phOsal_Event_Init(void) { return 0; }

/* ---- chip calls ---- */

uint16_t phhalHw_Pn5180_Init(hal_t *dp, uint16_t size, bal_t *bal, void *keyStore, void *tx, uint16_t txSize,
                             void *rx, uint16_t rxSize)
{
    INIT(dp, size, C_HAL);
    if (!bal || !tx || !rx) return ERR(C_HAL, INVALID);
    dp->bal = bal; dp->keyStore = keyStore; dp->tx = tx; dp->txSize = txSize; dp->rx = rx; dp->rxSize = rxSize;
    return chip_ready(dp);
}

uint16_t phhalHw_Pn5180_Instr_WriteRegister(hal_t *dp, uint8_t a, uint32_t v)
{
    CHECK(chip_ready(dp));
    write_reg(a, v);
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_ReadRegister(hal_t *dp, uint8_t a, uint32_t *v)
{
    CHECK(chip_ready(dp));
    *v = a == 0x1D ? (chip.reg[a] & ~0x20000u) | (uint32_t)chip.field << 17 : chip.reg[a];   /* RF_STATUS */
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_WriteE2Prom(hal_t *dp, uint8_t a, const uint8_t *data, uint8_t len)
{
    CHECK(chip_ready(dp));
    if (!data || a + len > 256) return ERR(C_HAL, INVALID);
    memcpy(chip.ee + a, data, len);
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_ReadE2Prom(hal_t *dp, uint8_t a, uint8_t *data, uint8_t len)
{
    CHECK(chip_ready(dp));
    if (!data || a + len > 256) return ERR(C_HAL, INVALID);
    memcpy(data, chip.ee + a, len);
    return 0;
}

/* the test bus instructions (configure test bus, digital, analog) keep their routing */
uint16_t phhalHw_Pn5180_Instr_Execute(hal_t *dp, uint8_t code, const uint8_t *payload, uint16_t len,
                                      uint16_t resp_len, uint8_t **resp)
{
    CHECK(chip_ready(dp));
    *resp = execbuf;
    if (code != 0x15 && code != 0x18 && code != 0x19) return ERR(C_HAL, UNSUPPORTED);
    if (resp_len > sizeof execbuf || len > sizeof chip.testbus || (len && !payload)) return ERR(C_HAL, INVALID);
    memset(chip.testbus, 0, sizeof chip.testbus);
    if (len) memcpy(chip.testbus, payload, len);
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_LoadRfConfiguration(hal_t *dp, uint8_t tx, uint8_t rx)
{
    CHECK(chip_ready(dp));
    if (tx & 0x80 || !(rx & 0x80)) return ERR(C_HAL, INVALID);
    for (int k = 0; k < 2; k++) {
        uint8_t idx = k ? rx : tx;
        for (int j = 0; j < chip.rfn[idx]; j++)
            chip.reg[chip.rf[idx][j][0]] = (uint32_t)le64(chip.rf[idx][j] + 1, 4);
    }
    chip.proto = tx <= 3 ? 'A' : tx <= 7 ? 'B' : tx <= 9 ? 'F' : tx == 0x0D || tx == 0x0E ? 'V' : 0;
    return 0;
}

/* records of 6 bytes: protocol index, register address, value LSB first; only registers the
   configuration holds */
uint16_t phhalHw_Pn5180_Instr_UpdateRfConfiguration(hal_t *dp, const uint8_t *cfg, uint8_t size)
{
    CHECK(chip_ready(dp));
    if (!cfg || !size || size % 6) return ERR(C_HAL, INVALID);
    for (int i = 0; i < size; i += 6) {
        int j = 0;
        while (j < chip.rfn[cfg[i]] && chip.rf[cfg[i]][j][0] != cfg[i + 1]) j++;
        if (j == chip.rfn[cfg[i]]) return ERR(C_HAL, INVALID);
        memcpy(chip.rf[cfg[i]][j] + 1, cfg + i + 2, 4);
    }
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_RetrieveRfConfigurationSize(hal_t *dp, uint8_t idx, uint8_t *num)
{
    CHECK(chip_ready(dp));
    if (!num) return ERR(C_HAL, INVALID);
    *num = chip.rfn[idx];
    return 0;
}

uint16_t phhalHw_Pn5180_Instr_RetrieveRfConfiguration(hal_t *dp, uint8_t idx, uint8_t **cfg, uint8_t num)
{
    CHECK(chip_ready(dp));
    *cfg = cfgbuf;
    if (num > chip.rfn[idx]) return ERR(C_HAL, INVALID);
    memcpy(cfgbuf, chip.rf[idx], num * 5);
    return 0;
}

uint16_t phhalHw_Pn5180_Int_LPCD_SetConfig(hal_t *dp, uint16_t cfg, uint16_t v)
{
    CHECK(chip_ready(dp));
    if (cfg < 0x70 || cfg > 0x73) return ERR(C_HAL, UNSUPPORTED);
    chip.lpcd[cfg - 0x70] = v;
    return 0;
}

uint16_t phhalHw_Pn5180_Int_LPCD_GetConfig(hal_t *dp, uint16_t cfg, uint16_t *v)
{
    CHECK(chip_ready(dp));
    if (cfg < 0x70 || cfg > 0x73) return ERR(C_HAL, UNSUPPORTED);
    *v = chip.lpcd[cfg - 0x70];
    return 0;
}

/* low power card detection: wakes up on a card, else its timer ends it */
uint16_t phhalHw_Lpcd(hal_t *dp)
{
    CHECK(chip_ready(dp));
    card_sync();
    return card.type ? 0 : ERR(C_HAL, TIMEOUT);
}

uint16_t phhalHw_SetConfig(hal_t *dp, uint16_t cfg, uint16_t v)
{
    CHECK(chip_ready(dp));
    if (!cfg || cfg >= 16) return ERR(C_HAL, UNSUPPORTED);
    chip.cfg[cfg] = v;
    return 0;
}

uint16_t phhalHw_ApplyProtocolSettings(hal_t *dp, uint8_t card_type)
{
    static const uint8_t tx[] = { 0x00, 0x04, 0x08, 0x0D };
    if (card_type < 1 || card_type > 4) return ERR(C_HAL, INVALID);
    return phhalHw_Pn5180_Instr_LoadRfConfiguration(dp, tx[card_type - 1], tx[card_type - 1] | 0x80);
}

uint16_t phhalHw_FieldOn(hal_t *dp) { CHECK(chip_ready(dp)); set_field(1); return 0; }
uint16_t phhalHw_FieldOff(hal_t *dp) { CHECK(chip_ready(dp)); set_field(0); return 0; }
uint16_t phhalHw_FieldReset(hal_t *dp) { CHECK(chip_ready(dp)); set_field(0); set_field(1); return 0; }

uint16_t phhalHw_Exchange(hal_t *dp, uint16_t opt, const uint8_t *tx, uint16_t len, uint8_t **rx, uint16_t *rxlen)
{
    (void)opt;
    return rf_exchange(dp, tx, len, rx, rxlen);
}

/* ---- ISO 14443-3 type A ---- */

uint16_t phpalI14443p3a_Sw_Init(p3a_t *dp, uint16_t size, hal_t *hal) { INIT(dp, size, 0); dp->hal = hal; return 0; }

static uint16_t request_a(p3a_t *dp, uint8_t cmd, uint8_t *atqa)
{
    uint8_t *r;
    uint16_t n;
    CHECK(rf_exchange(dp->hal, &cmd, 1, &r, &n));
    if (n != 2) return ERR(C_HAL, INVALID);
    memcpy(atqa, r, 2);
    return 0;
}

uint16_t phpalI14443p3a_RequestA(p3a_t *dp, uint8_t *atqa) { return request_a(dp, 0x26, atqa); }
uint16_t phpalI14443p3a_WakeUpA(p3a_t *dp, uint8_t *atqa) { return request_a(dp, 0x52, atqa); }

/* a halted card does not answer: no answer is success */
uint16_t phpalI14443p3a_HaltA(p3a_t *dp)
{
    uint8_t f[] = { 0x50, 0x00 }, *r;
    uint16_t n, s = rf_exchange(dp->hal, f, 2, &r, &n);
    return s == ERR(C_HAL, TIMEOUT) ? 0 : s ? s : ERR(C_HAL, INVALID);
}

uint16_t phpalI14443p3a_Anticollision(p3a_t *dp, uint8_t sel, const uint8_t *uid_in, uint8_t nvb_in,
                                      uint8_t *uid_out, uint8_t *nvb_out)
{
    int bytes = nvb_in >> 4, bits = nvb_in & 7;
    uint8_t f[7] = { sel, (uint8_t)((bytes + 2) << 4 | bits) }, *r;
    uint16_t n;
    if (bytes > 3 || (bytes + !!bits && !uid_in)) return ERR(C_HAL, INVALID);
    if (bytes + !!bits) memcpy(f + 2, uid_in, bytes + !!bits);
    CHECK(rf_exchange(dp->hal, f, 2 + bytes + !!bits, &r, &n));
    if (n != 5 - bytes) return ERR(C_HAL, INVALID);
    if (bytes) memcpy(uid_out, uid_in, bytes);
    memcpy(uid_out + bytes, r, 4 - bytes);
    if ((uid_out[0] ^ uid_out[1] ^ uid_out[2] ^ uid_out[3]) != r[4 - bytes]) return ERR(C_HAL, INVALID);
    *nvb_out = 0x40;
    return 0;
}

/* keeps the UID of the selected card in the parameter block: 3 bytes a level after a cascade tag */
uint16_t phpalI14443p3a_Select(p3a_t *dp, uint8_t sel, const uint8_t *uid_in, uint8_t *sak)
{
    uint8_t f[7] = { sel, 0x70 }, *r;
    uint16_t n;
    int lvl = (sel - 0x93) / 2;
    if (lvl < 0 || lvl > 2 || !uid_in) return ERR(C_HAL, INVALID);
    memcpy(f + 2, uid_in, 4);
    f[6] = uid_in[0] ^ uid_in[1] ^ uid_in[2] ^ uid_in[3];
    CHECK(rf_exchange(dp->hal, f, 7, &r, &n));
    if (n != 1) return ERR(C_HAL, INVALID);
    *sak = r[0];
    int more = r[0] & 0x04;
    memcpy(dp->uid + 3 * lvl, uid_in + !!more, more ? 3 : 4);
    dp->uidLen = (uint8_t)(3 * lvl + (more ? 3 : 4));
    dp->uidComplete = !more;
    return 0;
}

/* ---- ISO 14443-4: activation (type A), block exchange ---- */

uint16_t phpalI14443p4a_Sw_Init(pal_t *dp, uint16_t size, hal_t *hal) { INIT(dp, size, 0); dp->hal = hal; return 0; }

uint16_t phpalI14443p4a_ActivateCard(pal_t *dp, uint8_t fsdi, uint8_t cid, uint8_t dri, uint8_t dsi, uint8_t *ats)
{
    uint8_t rats[] = { 0xE0, (uint8_t)(fsdi << 4 | cid) }, pps[] = { (uint8_t)(0xD0 | cid), 0x11, (uint8_t)(dsi << 2 | dri) }, *r;
    uint16_t n;
    if (fsdi > 8 || cid > 14 || dri > 3 || dsi > 3 || !ats) return ERR(C_HAL, INVALID);
    CHECK(rf_exchange(dp->hal, rats, 2, &r, &n));
    if (!n || r[0] != n) return ERR(C_HAL, INVALID);
    memcpy(ats, r, n);
    chip.blk = 0;
    if (!dri && !dsi) return 0;
    CHECK(rf_exchange(dp->hal, pps, 3, &r, &n));
    return n == 1 && r[0] == pps[0] ? 0 : ERR(C_HAL, INVALID);
}

uint16_t phpalI14443p4_Sw_Init(pal_t *dp, uint16_t size, hal_t *hal) { INIT(dp, size, C_P4); dp->hal = hal; return 0; }

uint16_t phpalI14443p4_Exchange(pal_t *dp, uint16_t opt, const uint8_t *tx, uint16_t len, uint8_t **rx, uint16_t *rxlen)
{
    uint8_t f[257] = { (uint8_t)(0x02 | chip.blk) }, *r;
    uint16_t n;
    (void)opt;
    *rx = rxbuf;
    *rxlen = 0;
    if (len > 256 || (len && !tx)) return ERR(C_P4, INVALID);
    if (len) memcpy(f + 1, tx, len);
    CHECK(rf_exchange(dp->hal, f, len + 1, &r, &n));
    if (!n || r[0] != f[0]) return ERR(C_P4, INVALID);
    chip.blk ^= 1;
    *rx = r + 1;
    *rxlen = n - 1;
    return 0;
}

uint16_t phpalI14443p4_Deselect(pal_t *dp)
{
    uint8_t f = 0xC2, *r;
    uint16_t n;
    CHECK(rf_exchange(dp->hal, &f, 1, &r, &n));
    return n == 1 && r[0] == 0xC2 ? 0 : ERR(C_P4, INVALID);
}

/* ---- ISO 14443-3 type B ---- */

uint16_t phpalI14443p3b_Sw_Init(pal_t *dp, uint16_t size, hal_t *hal) { INIT(dp, size, 0); dp->hal = hal; return 0; }

uint16_t phpalI14443p3b_RequestB(pal_t *dp, uint8_t slots, uint8_t afi, uint8_t ext, uint8_t *atqb, uint8_t *len)
{
    uint8_t f[] = { 0x05, afi, (uint8_t)((slots & 0x07) | (ext ? 0x10 : 0)) }, *r;
    uint16_t n;
    *len = 0;
    CHECK(rf_exchange(dp->hal, f, 3, &r, &n));
    if ((n != 12 && n != 13) || r[0] != 0x50) return ERR(C_HAL, INVALID);
    memcpy(atqb, r, n);
    *len = (uint8_t)n;
    return 0;
}

uint16_t phpalI14443p3b_Attrib(pal_t *dp, const uint8_t *atqb, uint8_t atqb_len, uint8_t fsdi, uint8_t cid,
                               uint8_t dri, uint8_t dsi, uint8_t *mbli)
{
    uint8_t *r;
    uint16_t n;
    if (!atqb || atqb_len < 12 || fsdi > 8 || cid > 14 || dri > 3 || dsi > 3) return ERR(C_HAL, INVALID);
    uint8_t f[9] = { 0x1D, atqb[1], atqb[2], atqb[3], atqb[4], 0x00, (uint8_t)(dsi << 6 | dri << 4 | fsdi),
                     (uint8_t)(atqb[10] & 0x0F), cid };
    CHECK(rf_exchange(dp->hal, f, 9, &r, &n));
    if (n < 1 || (r[0] & 0x0F) != cid) return ERR(C_HAL, INVALID);
    *mbli = r[0] >> 4;
    chip.blk = 0;
    return 0;
}

/* ---- MIFARE protocol layer, DESFire application IDs ---- */

uint16_t phpalMifare_Sw_Init(mifare_t *dp, uint16_t size, hal_t *hal, pal_t *p4)
{
    INIT(dp, size, C_MIFARE);
    dp->hal = hal;
    dp->p4 = p4;
    return 0;
}

uint16_t phalMfdf_Sw_Init(mfdf_t *dp, uint16_t size, mifare_t *mifare)
{
    INIT(dp, size, C_MFDF);
    dp->mifare = mifare;
    return 0;
}

/* GetApplicationIDs (0x6A) through ISO 14443-4: status 00, then 3 bytes an AID */
uint16_t phalMfdf_GetApplicationIDs(mfdf_t *dp, uint8_t *aids, uint8_t *num)
{
    uint8_t cmd = 0x6A, *r;
    uint16_t n;
    *num = 0;
    if (!dp->mifare || !dp->mifare->p4) return ERR(C_MFDF, USE_COND);
    CHECK(phpalI14443p4_Exchange(dp->mifare->p4, 0, &cmd, 1, &r, &n));
    if (!n || r[0] != 0x00 || (n - 1) % 3 || n - 1 > 84) return ERR(C_MFDF, CARD_ERROR);
    memcpy(aids, r + 1, n - 1);
    *num = (uint8_t)((n - 1) / 3);
    return 0;
}

/* ---- FeliCa ---- */

uint16_t phpalFelica_Sw_Init(felica_t *dp, uint16_t size, hal_t *hal) { INIT(dp, size, 0); dp->hal = hal; return 0; }

/* polling; the answer given back is IDm then PMm */
uint16_t phpalFelica_ReqC(felica_t *dp, const uint8_t *sc, uint8_t slots, uint8_t **rx, uint16_t *len)
{
    uint8_t f[6] = { 6, 0x00, sc ? sc[0] : 0xFF, sc ? sc[1] : 0xFF, 0x00, slots }, *r;
    uint16_t n;
    *len = 0;
    dp->valid = 0;
    CHECK(rf_exchange(dp->hal, f, 6, &r, &n));
    if (n != 18 || r[0] != 18 || r[1] != 0x01) return ERR(C_HAL, INVALID);
    memcpy(dp->idm, r + 2, 8);
    memcpy(dp->pmm, r + 10, 8);
    dp->valid = 1;
    *rx = r + 2;
    *len = 16;
    return 0;
}

/* ---- ISO 15693 ---- */

uint16_t phpalSli15693_Sw_Init(sli_t *dp, uint16_t size, hal_t *hal)
{
    INIT(dp, size, C_SLI);
    dp->hal = hal;
    dp->flags = 0x02;   /* high data rate */
    return 0;
}

static uint16_t sli_frame(sli_t *dp, uint8_t *f, int n, uint8_t **r, uint16_t *len)
{
    CHECK(rf_exchange(dp->hal, f, n, r, len));
    if (!*len) return ERR(C_SLI, INVALID);
    if ((*r)[0] & 0x01) { dp->info = *len > 1 ? (*r)[1] : 0; return ERR(C_SLI, CARD_ERROR); }   /* tag error */
    return 0;
}

/* inventory frame: flags, command, [maker code], [AFI], mask length, mask */
static int sli_inventory_frame(uint8_t *f, uint8_t flags, uint8_t cmd, uint8_t afi, const uint8_t *mask, uint8_t mbits)
{
    int p = 0;
    f[p++] = flags | 0x04;
    f[p++] = cmd;
    if (cmd != 0x01) f[p++] = 0x04;
    if (flags & 0x10) f[p++] = afi;
    f[p++] = mbits;
    if (mbits) memcpy(f + p, mask, (mbits + 7) / 8);
    return p + (mbits + 7) / 8;
}

static uint16_t sli_found(sli_t *dp, const uint8_t *r, uint8_t *dsfid, uint8_t *uid)
{
    *dsfid = r[1];
    memcpy(uid, r + 2, 8);
    memcpy(dp->uid, r + 2, 8);
    dp->uidBits = 64;
    return 0;
}

uint16_t phpalSli15693_Inventory(sli_t *dp, uint8_t flags, uint8_t afi, const uint8_t *mask, uint8_t mbits,
                                 uint8_t *dsfid, uint8_t *uid)
{
    uint8_t f[16], *r;
    uint16_t n;
    if (mbits > 64 || (mbits && !mask)) return ERR(C_SLI, INVALID);
    CHECK(sli_frame(dp, f, sli_inventory_frame(f, flags, 0x01, afi, mask, mbits), &r, &n));
    return n == 10 ? sli_found(dp, r, dsfid, uid) : ERR(C_SLI, INVALID);
}

/* EOF: closes the slot and opens the next one of a 16-slot inventory */
uint16_t phpalSli15693_SendEof(sli_t *dp, uint8_t option, uint8_t *dsfid, uint8_t *uid, uint8_t *uid_len,
                               uint8_t *data, uint16_t *data_len)
{
    uint8_t *r;
    uint16_t n;
    (void)option; (void)data;
    *uid_len = 0;
    *data_len = 0;
    CHECK(sli_frame(dp, NULL, 0, &r, &n));
    if (n != 10) return ERR(C_SLI, INVALID);
    *uid_len = 8;
    return sli_found(dp, r, dsfid, uid);
}

uint16_t phpalSli15693_Exchange(sli_t *dp, uint16_t opt, const uint8_t *tx, uint16_t len, uint8_t **rx, uint16_t *rxlen)
{
    (void)opt;
    return rf_exchange(dp->hal, tx, len, rx, rxlen);
}

static uint16_t inventory_read(sli_t *dp, uint8_t cmd, uint8_t flags, uint8_t afi, const uint8_t *mask,
                               uint8_t mbits, uint8_t block, uint16_t count, uint8_t *uid, uint8_t *uid_len,
                               uint8_t *data, uint16_t *data_len)
{
    uint8_t f[20], *r;
    uint16_t n;
    *uid_len = 0;
    *data_len = 0;
    if (mbits > 64 || (mbits && !mask) || count < 1 || count > 256) return ERR(C_SLI, INVALID);
    int p = sli_inventory_frame(f, flags, cmd, afi, mask, mbits), known = mbits / 8;
    f[p++] = block;
    f[p++] = (uint8_t)(count - 1);
    CHECK(sli_frame(dp, f, p, &r, &n));
    if (n < 9 - known) return ERR(C_SLI, INVALID);
    if (known) memcpy(uid, mask, known);
    memcpy(uid + known, r + 1, 8 - known);
    memcpy(data, r + 9 - known, n - 9 + known);
    memcpy(dp->uid, uid, 8);
    dp->uidBits = 64;
    *uid_len = 8;
    *data_len = (uint16_t)(n - 9 + known);
    return 0;
}

uint16_t phpalSli15693_InventoryRead(sli_t *dp, uint8_t flags, uint8_t afi, const uint8_t *mask, uint8_t mbits,
                                     uint8_t block, uint16_t count, uint8_t *uid, uint8_t *uid_len,
                                     uint8_t *data, uint16_t *data_len)
{
    return inventory_read(dp, 0xA0, flags, afi, mask, mbits, block, count, uid, uid_len, data, data_len);
}

uint16_t phpalSli15693_FastInventoryRead(sli_t *dp, uint8_t flags, uint8_t afi, const uint8_t *mask, uint8_t mbits,
                                         uint8_t block, uint16_t count, uint8_t *uid, uint8_t *uid_len,
                                         uint8_t *data, uint16_t *data_len)
{
    return inventory_read(dp, 0xA1, flags, afi, mask, mbits, block, count, uid, uid_len, data, data_len);
}

uint16_t phalI15693_Sw_Init(i15693_t *dp, uint16_t size, sli_t *sli) { INIT(dp, size, 0); dp->sli = sli; return 0; }

/* read single block, addressed to the tag the last inventory found; option: block security status */
uint16_t phalI15693_ReadSingleBlock(i15693_t *dp, uint8_t option, uint8_t block, uint8_t **rx, uint16_t *len)
{
    sli_t *s = dp->sli;
    uint8_t f[11], *r;
    uint16_t n;
    int p = 0;
    *rx = rxbuf;
    *len = 0;
    if (!s) return ERR(C_SLI, USE_COND);
    f[p++] = (uint8_t)((s->flags & ~0x04) | (s->uidBits == 64 ? 0x20 : 0) | (option ? 0x40 : 0));
    f[p++] = 0x20;
    if (s->uidBits == 64) { memcpy(f + p, s->uid, 8); p += 8; }
    f[p++] = block;
    CHECK(sli_frame(s, f, p, &r, &n));
    *rx = r + 1;
    *len = n - 1;
    return 0;
}
