/*
 * Stand-in for the Smartro terminal's native library (SMTCommon.dll), a device and an approval
 * service that can't be had here. Built by the build with the machine's cc into libSMTCommon.so,
 * where Mono finds it for SMTCommon's DllImport. SMTConnect opens a session for an address
 * "port,baud"; SMTByPass decodes the hex printer commands and writes the printed text to standard
 * output; SMTApproval approves a request for an amount above zero with a fresh number, refuses a
 * cancel of a number it did not issue, and prints the terminal's own slip when asked.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char peers[16][64];
static char issued[1024][16];
static int nissued, serial = 50000000;

static int find_peer(const char *peer)
{
    for (int i = 0; i < 16; i++)
        if (peer && peers[i][0] && !strcmp(peers[i], peer)) return i;
    return -1;
}

int SMTConnect(const char *peer, int commType, const char *addr, void *hwnd)
{
    char *end;
    if (!peer || !addr || !*addr) return -1;
    long port = strtol(addr, &end, 10);
    if (end == addr || *end != ',' || port <= 0) return -1;
    const char *baud_text = end + 1;
    long baud = strtol(baud_text, &end, 10);
    if (end == baud_text || *end || baud <= 0) return -1;
    int i = find_peer(peer);
    for (int j = 0; i < 0 && j < 16; j++)
        if (!peers[j][0]) i = j;
    if (i < 0) return -1;
    snprintf(peers[i], sizeof peers[i], "%s", peer);
    return i + 1;
}

int SMTDisconnect(const char *peer)
{
    int i = find_peer(peer);
    if (i < 0) return -1;
    peers[i][0] = 0;
    return 1;
}

/* ESC @ (reset), GS ! n (size) and GS V n (cut) are printer commands; CR is dropped. */
int SMTByPass(const char *peer, int type, const char *hex, int length, int option, char *response)
{
    if (find_peer(peer) < 0 || !hex) return -1;
    int n = length / 2;
    unsigned char *bytes = malloc((size_t)n + 1);
    for (int i = 0; i < n; i++) {
        unsigned int b;
        if (sscanf(hex + 2 * i, "%2x", &b) != 1) { free(bytes); return -1; }
        bytes[i] = (unsigned char)b;
    }
    for (int i = 0; i < n; i++) {
        if (bytes[i] == 0x1B && i + 1 < n && bytes[i + 1] == '@') i += 1;
        else if (bytes[i] == 0x1D && i + 2 < n && bytes[i + 1] == '!') i += 2;
        else if (bytes[i] == 0x1D && i + 2 < n && bytes[i + 1] == 'V') { printf("----- cut -----\n"); i += 2; }
        else if (bytes[i] != '\r') putchar(bytes[i]);
    }
    fflush(stdout);
    free(bytes);
    if (response) strcpy(response, "0000");
    return 0;
}

int SMTApproval(const char *peer, const char *tranType, long long amount, int installment, const char *orgNo,
                const char *orgDate, int print, char *approvalNo, char *message)
{
    approvalNo[0] = 0;
    if (find_peer(peer) < 0) { strcpy(message, "단말기가 연결되지 않았습니다."); return -1; }
    if (amount <= 0) { strcpy(message, "결제금액 오류"); return -2; }
    int card = !strncmp(tranType, "CARD", 4), cancel = strstr(tranType, "_CANCEL") != NULL;
    if (cancel) {
        int i;
        for (i = 0; i < nissued && strcmp(issued[i], orgNo ? orgNo : ""); i++)
            ;
        if (i == nissued) { sprintf(message, "원거래 없음 (%s)", orgNo ? orgNo : ""); return -3; }
        memmove(issued[i], issued[i + 1], (size_t)(nissued - i - 1) * sizeof issued[0]);
        nissued--;
    }
    sprintf(approvalNo, "%08d", ++serial);
    if (nissued < 1024) strcpy(issued[nissued++], approvalNo);
    strcpy(message, card ? "스마트로테스트카드" : "국세청");
    if (print) {
        printf("SMARTRO %s%s\n승인번호 : %s\n금    액 : %lld\n", card ? "신용" : "현금영수증", cancel ? " 취소" : " 승인", approvalNo, amount);
        if (card) printf("할    부 : %d\n카 드 사 : %s\n", installment, message);
        printf("----- cut -----\n");
        fflush(stdout);
    }
    return 0;
}
