/*
 * Stand-in for the terminal's Wi-Fi DLL BBWLanCE.dll (006's WLan.cs): its 15 entry points.
 * The networks in range are STUB_WLAN_NETWORKS, in the list form the code parses:
 * "ssid|mac|rssi|channel|auth|encrypt[|adhoc];..." (both list calls give it as it is, each entry
 * ending in ';'). A connect to a network in range while the radio is on makes it the current SSID
 * (its mac the BSSID); BBDisconnect clears it. BBWlanEnable/Disable set the radio status.
 * The card's MAC address, IP address, mask and gateway are this machine's (its first IPv4
 * interface, loopback when there is no other, and the default route); the card's name is the
 * stand-in's own identity.
 */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t BOOL;
static int radio = 1;
static char ssid[64], bssid[32];

int BBWlanEnable(void) { radio = 1; return 1; }
int BBWlanDisable(void) { radio = 0; ssid[0] = bssid[0] = 0; return 1; }
int32_t BBGetWLanStatus(void) { return radio; }
void BBGetFirstWirelessNetworkCard(char *name) { strcpy(name, "STUBWLAN1"); }
void BBGetSSID(char *out) { snprintf(out, 33, "%s", ssid); }
void BBGetMACAddress(char *out) { snprintf(out, 20, "%s", bssid); }

static void networks(char *out)
{
    const char *list = getenv("STUB_WLAN_NETWORKS");
    out[0] = 0;
    if (!radio || !list || !list[0])
        return;
    snprintf(out, 2047, "%s%s", list, list[strlen(list) - 1] == ';' ? "" : ";");
}

void BBGetAvailableNetworksList2(char *out) { networks(out); }
void BBGetAvailableNetworksListEx2(char *out) { networks(out); }

/* Connects to the named network when it is in range: its entry's first field is the SSID. */
static void join(const char *name)
{
    char list[2048], *entry, *rest;
    networks(list);
    for (entry = strtok_r(list, ";", &rest); entry; entry = strtok_r(0, ";", &rest)) {
        char *mac = strchr(entry, '|');
        if (!mac || (size_t)(mac - entry) != strlen(name) || strncmp(entry, name, mac - entry))
            continue;
        snprintf(ssid, sizeof ssid, "%s", name);
        snprintf(bssid, sizeof bssid, "%.*s", (int)strcspn(mac + 1, "|"), mac + 1);
        return;
    }
}

void BBConnect(const char *s, const char *auth, const char *encrypt, const char *key) { join(s); }
void BBWepConnect(const char *s, const char *auth, const char *encrypt, const char *index, const char *key) { join(s); }
void BBConnectEx(const char *s, const char *auth, const char *encrypt, const char *index, const char *key, BOOL hidden, const char *security) { join(s); }
void BBConnect8021x(const char *s, const char *auth, const char *encrypt, const char *index, const char *key, BOOL hidden,
                    const char *security, const char *user, const char *pass, BOOL save) { join(s); }
void BBDisconnect(void) { ssid[0] = bssid[0] = 0; }

/* This machine's first IPv4 interface that is not loopback, else loopback. */
static struct ifaddrs *machine(struct ifaddrs *all)
{
    struct ifaddrs *found = 0;
    for (struct ifaddrs *i = all; i; i = i->ifa_next)
        if (i->ifa_addr && i->ifa_addr->sa_family == AF_INET && (!found || (found->ifa_flags & IFF_LOOPBACK)))
            found = i;
    return found;
}

void BBGetModemMACAddress(char *out)
{
    struct ifaddrs *all = 0, *i;
    char path[128];
    out[0] = 0;
    if (getifaddrs(&all) == 0 && (i = machine(all))) {
        snprintf(path, sizeof path, "/sys/class/net/%s/address", i->ifa_name);
        FILE *f = fopen(path, "r");
        if (f) {
            if (fscanf(f, "%19s", out) != 1)
                out[0] = 0;
            fclose(f);
        }
    }
    freeifaddrs(all);
}

void BBGetIPAddress(char *ip, char *mask, char *gateway)
{
    struct ifaddrs *all = 0, *i;
    strcpy(ip, "0.0.0.0");
    strcpy(mask, "0.0.0.0");
    strcpy(gateway, "0.0.0.0");
    if (getifaddrs(&all) == 0 && (i = machine(all))) {
        inet_ntop(AF_INET, &((struct sockaddr_in *)i->ifa_addr)->sin_addr, ip, 20);
        inet_ntop(AF_INET, &((struct sockaddr_in *)i->ifa_netmask)->sin_addr, mask, 20);
    }
    freeifaddrs(all);
    FILE *f = fopen("/proc/net/route", "r");
    char line[256], name[32];
    unsigned destination, via;
    while (f && fgets(line, sizeof line, f))
        if (sscanf(line, "%31s %x %x", name, &destination, &via) == 3 && destination == 0) {
            struct in_addr a = { via };
            inet_ntop(AF_INET, &a, gateway, 20);
            break;
        }
    if (f)
        fclose(f);
}
