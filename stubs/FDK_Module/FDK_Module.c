/*
 * Stand-in for the FIRSTDATA terminal's native FDK library (FDK_Module.dll), a device and an
 * approval service that can't be had here. Built by the build with the machine's cc into
 * libFDK_Module.so, where Mono finds it for FDK_MODULE's DllImport. A work keeps its named inputs;
 * FDK_Execute runs one of the four jobs the approval dialog sends and keeps the outputs: 0 with a
 * fresh Authorization Number for an amount above zero, -1000 with a Response Code when the request
 * is refused (no amount, or a cancel of a number it did not issue), and -10 with ErrorInfo when an
 * input the job needs is missing. FDK_Print writes the slip to standard output.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_WORKS 64
#define MAX_FIELDS 32

typedef struct { char name[64]; char value[256]; } field;
typedef struct { int used; field in[MAX_FIELDS], out[MAX_FIELDS]; int nin, nout; } work;

static work works[MAX_WORKS];
static char issued[1024][16];
static int nissued, serial = 30000000;

static work *get(int id)
{
    return (id > 0 && id <= MAX_WORKS && works[id - 1].used) ? &works[id - 1] : NULL;
}

static void set(field *fields, int *count, const char *name, const char *value)
{
    int i;
    for (i = 0; i < *count && strcmp(fields[i].name, name); i++)
        ;
    if (i == MAX_FIELDS) return;
    if (i == *count) (*count)++;
    snprintf(fields[i].name, sizeof fields[i].name, "%s", name);
    snprintf(fields[i].value, sizeof fields[i].value, "%s", value ? value : "");
}

static const char *find(field *fields, int count, const char *name)
{
    for (int i = 0; i < count; i++)
        if (!strcmp(fields[i].name, name)) return fields[i].value;
    return NULL;
}

int FDK_Creat(void)
{
    for (int i = 0; i < MAX_WORKS; i++)
        if (!works[i].used) {
            memset(&works[i], 0, sizeof works[i]);
            works[i].used = 1;
            return i + 1;
        }
    return 0;
}

int FDK_Input(int id, const char *name, const char *value)
{
    work *w = get(id);
    if (!w || !name) return -1;
    set(w->in, &w->nin, name, value);
    return 0;
}

static int error(work *w, const char *info)
{
    set(w->out, &w->nout, "ErrorInfo", info);
    return -10;
}

static int refuse(work *w, const char *code)
{
    set(w->out, &w->nout, "Response Code", code);
    return -1000;
}

int FDK_Execute(int id, const char *job)
{
    static const char *needs[] = { "Business Number", "Transaction Amount", "Original Authorization Number",
                                   "Original Authorization Date", "Transaction Type" };
    char missing[128], number[16];
    work *w = get(id);
    if (!w || !job) return -1;
    const char *name = strrchr(job, '/') ? strrchr(job, '/') + 1 : job;
    int cash = !strcmp(name, "CashReceiptAuth_K6") || !strcmp(name, "CashReceiptCancel_K7");
    int cancel = !strcmp(name, "CreditCancel_D7") || !strcmp(name, "CashReceiptCancel_K7");
    if (!cash && !cancel && strcmp(name, "CreditAuth_D6")) return error(w, "unknown job");

    for (int i = 0; i < 5; i++) {
        if ((i == 2 || i == 3) && !cancel) continue;
        if (i == 4 && !cash) continue;
        if (!find(w->in, w->nin, needs[i])) {
            snprintf(missing, sizeof missing, "missing input: %s", needs[i]);
            return error(w, missing);
        }
    }
    if (atol(find(w->in, w->nin, "Transaction Amount")) <= 0) return refuse(w, "8037");
    if (cancel) {
        const char *original = find(w->in, w->nin, "Original Authorization Number");
        int i;
        for (i = 0; i < nissued && strcmp(issued[i], original); i++)
            ;
        if (i == nissued) return refuse(w, "8324");
        memmove(issued[i], issued[i + 1], (size_t)(nissued - i - 1) * sizeof issued[0]);
        nissued--;
    }

    snprintf(number, sizeof number, "%08d", ++serial);
    if (nissued < 1024) snprintf(issued[nissued++], sizeof issued[0], "%s", number);
    set(w->out, &w->nout, "Response Code", "0000");
    set(w->out, &w->nout, "Authorization Number", number);
    set(w->out, &w->nout, "Transaction Amount", find(w->in, w->nin, "Transaction Amount"));
    set(w->out, &w->nout, "Issuer Name", cash ? "" : "퍼스트데이터카드");
    set(w->out, &w->nout, "Card Data", cash ? "010****5678" : "9410-12**-****-3456");
    set(w->out, &w->nout, "Cash Receipt Notice", cash ? "현금영수증 문의 Tel.126" : "");
    return 0;
}

/* Answers a copy the caller's marshaller frees; "" for an output the work does not have. */
char *FDK_OutputCS(int id, const char *name)
{
    work *w = get(id);
    const char *value = (w && name) ? find(w->out, w->nout, name) : NULL;
    return strdup(value ? value : "");
}

int FDK_Destroy(int id)
{
    work *w = get(id);
    if (!w) return -1;
    w->used = 0;
    return 0;
}

int FDK_Print(const char *content)
{
    printf("----- receipt -----\n%s\n\n\n----- cut -----\n", content ? content : "");
    fflush(stdout);
    return 0;
}
