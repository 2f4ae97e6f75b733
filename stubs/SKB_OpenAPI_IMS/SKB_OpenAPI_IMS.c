/*
 * Stand-in for SKT's native IMS API (SKB_OpenAPI_IMS.dll), a host that can't be had here.
 * Built by the build with the machine's cc into libSKB_OpenAPI_IMS.so, where Mono finds it for
 * IxbeTro's DllImport. Each call queues the events the service would send after it; IMS_GetEvent
 * hands out one a call, the oldest whose time has come, in _EVTMSG's packed layout. A call's end
 * notice comes when the call's length has passed: the length IMS_Network_Incoming is given for an
 * incoming call, CLICK_CALL_SECONDS for a click-to-call. IMS_Network_Incoming plays the phone
 * network: an incoming call, or a received SMS. The codes are IxbeTro's SKTService, SKTEvent and
 * SKTErrorCode values.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { COMM_SVC = 0, CIDN_SVC = 2, RECVSMS_SVC = 6, ORIGCALLSTARTNOTI_SVC = 12, ORIGCALLENDNOTI_SVC = 13,
       TERMCALLENDNOTI_SVC = 15 };
enum { CONNECTED = 3, LOGIN = 6, LOGOUT = 7, AUTH_TTS = 14, CREATE_USER = 15, CHG_PASSWD = 16 };
enum { CLICK_CALL_SECONDS = 1 };
enum { IMS_ALREADY_EXIST = 0x4202, IMS_INVALID_USERID = 0x4215, IMS_INVALID_PASSWD = 0x4216 };

#pragma pack(push, 1)
typedef struct {
    int nService, nEvtType, nResult;
    char strDn1[32], strDn2[32], strExtInfo[1024];
} EVTMSG;
#pragma pack(pop)

typedef struct event { EVTMSG msg; long long due; struct event *next; } event;
typedef struct user { char id[64], passwd[64], tel[32]; struct user *next; } user;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static event *head, *tail;
static user *users;
static char logged_tel[32];

static void copy(char *to, size_t size, const char *from)
{
    snprintf(to, size, "%s", from ? from : "");
}

static long long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000LL + t.tv_nsec / 1000000;
}

/* Queues an event to be handed out seconds from now. */
static void queue_after(int seconds, int svc, int type, int result, const char *dn1, const char *dn2, const char *info)
{
    event *e = calloc(1, sizeof *e);
    e->due = now_ms() + seconds * 1000LL;
    e->msg.nService = svc;
    e->msg.nEvtType = type;
    e->msg.nResult = result;
    copy(e->msg.strDn1, sizeof e->msg.strDn1, dn1);
    copy(e->msg.strDn2, sizeof e->msg.strDn2, dn2);
    copy(e->msg.strExtInfo, sizeof e->msg.strExtInfo, info);
    pthread_mutex_lock(&lock);
    if (tail) tail->next = e; else head = e;
    tail = e;
    pthread_mutex_unlock(&lock);
}

static void queue(int svc, int type, int result, const char *dn1, const char *dn2, const char *info)
{
    queue_after(0, svc, type, result, dn1, dn2, info);
}

static user *find(const char *id)
{
    for (user *u = users; u; u = u->next)
        if (strcmp(u->id, id ? id : "") == 0) return u;
    return NULL;
}

int IMS_Init(const char *appKey)
{
    queue(COMM_SVC, CONNECTED, 0, "", "", appKey);
    return 0;
}

int IMS_Login(const char *id, const char *passwd)
{
    pthread_mutex_lock(&lock);
    user *u = find(id);
    int result = !u ? IMS_INVALID_USERID : strcmp(u->passwd, passwd ? passwd : "") ? IMS_INVALID_PASSWD : 0;
    if (result == 0) copy(logged_tel, sizeof logged_tel, u->tel);
    pthread_mutex_unlock(&lock);
    queue(COMM_SVC, LOGIN, result, id, "", "");
    return 0;
}

int IMS_Logout(void)
{
    logged_tel[0] = 0;
    queue(COMM_SVC, LOGOUT, 0, "", "", "");
    return 0;
}

int IMS_ClickCall_Start(const char *destDn, int recordF, int eventF, int autoAnswerF)
{
    queue(ORIGCALLSTARTNOTI_SVC, 0, 0, logged_tel, destDn, "");
    queue_after(CLICK_CALL_SECONDS, ORIGCALLENDNOTI_SVC, 0, 0, logged_tel, destDn, "");
    return 0;
}

int IMS_AuthTts(const char *telNum)
{
    queue(COMM_SVC, AUTH_TTS, 0, telNum, "", "");
    return 0;
}

int IMS_CreateUser(const char *id, const char *passwd, const char *telNum, const char *authNo)
{
    pthread_mutex_lock(&lock);
    int result = find(id) ? IMS_ALREADY_EXIST : 0;
    if (result == 0) {
        user *u = calloc(1, sizeof *u);
        copy(u->id, sizeof u->id, id);
        copy(u->passwd, sizeof u->passwd, passwd);
        copy(u->tel, sizeof u->tel, telNum);
        u->next = users;
        users = u;
    }
    pthread_mutex_unlock(&lock);
    queue(COMM_SVC, CREATE_USER, result, id, telNum, "");
    return 0;
}

int IMS_ChgPasswd(const char *id, const char *passwd, const char *telNum, const char *authNo)
{
    pthread_mutex_lock(&lock);
    user *u = find(id);
    if (u) copy(u->passwd, sizeof u->passwd, passwd);
    pthread_mutex_unlock(&lock);
    queue(COMM_SVC, CHG_PASSWD, u ? 0 : IMS_INVALID_USERID, id, telNum, "");
    return 0;
}

int IMS_GetEvent(EVTMSG *msg)
{
    long long now = now_ms();
    pthread_mutex_lock(&lock);
    event *e = head, *before = NULL;
    while (e && e->due > now) {
        before = e;
        e = e->next;
    }
    if (e) {
        if (before) before->next = e->next; else head = e->next;
        if (tail == e) tail = before;
    }
    pthread_mutex_unlock(&lock);
    if (!e) return 1;
    *msg = e->msg;
    free(e);
    return 0;
}

/* The network's side: an SMS when sms is given, else an incoming call whose end comes seconds later. */
int IMS_Network_Incoming(const char *caller, const char *callee, const char *sms, int seconds)
{
    char length[16];
    if (sms) {
        queue(RECVSMS_SVC, 0, 0, caller, callee, sms);
        return 0;
    }
    snprintf(length, sizeof length, "%d", seconds);
    queue(CIDN_SVC, 0, 0, caller, callee, "");
    queue_after(seconds, TERMCALLENDNOTI_SVC, 0, 0, caller, callee, length);
    return 0;
}
