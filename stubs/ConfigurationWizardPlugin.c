/*
 * Stand-in for the Receiver client's native plug-in ConfigurationWizardPlugin.dll, for running the
 * wizard under Mono. It is not the client: it knows the stores listed in the text file that the
 * environment variable RECEIVER_STORES names, one store a line, a key (an email domain or a store
 * URL) and its accounts as the wizard reads them, "id:name:description;id:name:description".
 * Answers go to the registered window as posted messages, through the Windows API stand-in.
 * Strings are UTF-16, as the wizard marshals them.
 */
#include <ctype.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <unistd.h>

int PostMessage(void *window, int message, intptr_t w_param, intptr_t l_param);

enum { CONFIGWIZ_CONFIG = 1227, CONFIGWIZ_RESPONSE = 1229 };
enum { SUCCESS = 0, EMAILDISCOVERYFAILURE = 4, URLISNOTREACHABLE = 9, STOREURLSUCCESS = 11 };
enum { EMAIL_DISCOVERY = 1, STORE_URL = 2 };

#define LINE_SIZE 4096
#define TEXT_SIZE 1024
#define MAX_TRUSTED 64
#define ANSWER_DELAY_US 200000
#define AREA_UNITS (1 << 20)

struct account { char id[TEXT_SIZE]; char name[TEXT_SIZE]; };
struct request { char text[TEXT_SIZE]; unsigned option; unsigned generation; };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static void *monitor;
static unsigned generation;
static struct account trusted[MAX_TRUSTED];
static int trusted_count;

static void to_utf8(const uint16_t *text, char *out, size_t size)
{
    size_t n = 0;
    for (; text != NULL && *text != 0 && n + 4 < size; text++) {
        unsigned c = *text;
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | c >> 6);
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xE0 | c >> 12);
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}

/* Writes at most size UTF-16 units, the terminating zero included; returns the units written. */
static size_t to_utf16(const char *text, uint16_t *out, size_t size)
{
    const unsigned char *s = (const unsigned char *)text;
    size_t n = 0;
    if (size == 0)
        return 0;
    while (*s != 0 && n + 1 < size) {
        if (*s < 0x80) {
            out[n++] = *s++;
        } else if ((*s & 0xE0) == 0xC0 && s[1] != 0) {
            out[n++] = (uint16_t)((s[0] & 0x1F) << 6 | (s[1] & 0x3F));
            s += 2;
        } else if ((*s & 0xF0) == 0xE0 && s[1] != 0 && s[2] != 0) {
            out[n++] = (uint16_t)((s[0] & 0x0F) << 12 | (s[1] & 0x3F) << 6 | (s[2] & 0x3F));
            s += 3;
        } else {
            s++;
        }
    }
    out[n] = 0;
    return n + 1;
}

static char *trim(char *text)
{
    char *end = text + strlen(text);
    while (isspace((unsigned char)*text))
        text++;
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = 0;
    return text;
}

/* Finds the account with this id in an accounts text, or its first account when id is NULL. */
static int find_account(const char *accounts_text, const char *id, struct account *account)
{
    char accounts[LINE_SIZE], *next = accounts, *entry;
    snprintf(accounts, sizeof accounts, "%s", accounts_text);
    while ((entry = strsep(&next, ";")) != NULL) {
        char *account_id = strsep(&entry, ":"), *name = strsep(&entry, ":");
        if (name == NULL || entry == NULL)
            continue;
        if (id == NULL || strcmp(account_id, id) == 0) {
            snprintf(account->id, sizeof account->id, "%s", account_id);
            snprintf(account->name, sizeof account->name, "%s", name);
            return 1;
        }
    }
    return 0;
}

/* Finds the store whose key is key (any case), or with key NULL the store that holds the account
 * with this id, and copies its accounts text; 0 when none. */
static int find_store(const char *key, const char *id, char *accounts, size_t size)
{
    const char *path = getenv("RECEIVER_STORES");
    FILE *file = path != NULL ? fopen(path, "r") : NULL;
    char line[LINE_SIZE];
    struct account account;
    int found = 0;
    if (file == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, file) != NULL) {
        char *entry = trim(line), *rest = entry;
        while (*rest != 0 && !isspace((unsigned char)*rest))
            rest++;
        if (*rest != 0)
            *rest++ = 0;
        rest = trim(rest);
        found = *entry != 0 && (key != NULL ? strcasecmp(entry, key) == 0 : find_account(rest, id, &account));
        if (found)
            snprintf(accounts, size, "%s", rest);
    }
    fclose(file);
    return found;
}

/* Called with the lock held. The first account added becomes the primary one. */
static void add_account(const struct account *account)
{
    int i;
    for (i = 0; i < trusted_count; i++)
        if (strcmp(trusted[i].id, account->id) == 0)
            return;
    if (trusted_count < MAX_TRUSTED)
        trusted[trusted_count++] = *account;
}

/* A posted message crosses X as a ClientMessage of signed 32-bit items, so the text that lParam
 * points at lies below 2 GiB, in an area mapped low once. Each text is kept until the area comes
 * round again: the wizard reads it after the post returns. Called with the lock held. */
static intptr_t low_utf16(const char *text)
{
    static uint16_t *area;
    static size_t used;
    size_t units = strlen(text) + 1;
    if (area == NULL) {
        void *memory = mmap((void *)0x10000000, AREA_UNITS * sizeof(uint16_t), PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (memory == MAP_FAILED || (uintptr_t)memory + AREA_UNITS * sizeof(uint16_t) > 0x80000000u)
            return 0;
        area = memory;
    }
    if (units > AREA_UNITS)
        return 0;
    if (used + units > AREA_UNITS)
        used = 0;
    to_utf16(text, area + used, units);
    used += units;
    return (intptr_t)(area + used - units);
}

static void *answer(void *argument)
{
    struct request *request = argument;
    char accounts[LINE_SIZE];
    struct account account;
    const char *domain = strchr(request->text, '@');
    usleep(ANSWER_DELAY_US);
    pthread_mutex_lock(&lock);
    if (request->generation == generation && monitor != NULL) {
        if (request->option == EMAIL_DISCOVERY) {
            if (domain != NULL && find_store(domain + 1, NULL, accounts, sizeof accounts)) {
                PostMessage(monitor, CONFIGWIZ_RESPONSE, 0, low_utf16(accounts));
                PostMessage(monitor, CONFIGWIZ_CONFIG, 0, SUCCESS);
            } else {
                PostMessage(monitor, CONFIGWIZ_CONFIG, 0, EMAILDISCOVERYFAILURE);
            }
        } else if (find_store(request->text, NULL, accounts, sizeof accounts) && find_account(accounts, NULL, &account)) {
            add_account(&account);
            PostMessage(monitor, CONFIGWIZ_CONFIG, 0, STOREURLSUCCESS);
        } else {
            PostMessage(monitor, CONFIGWIZ_CONFIG, 0, URLISNOTREACHABLE);
        }
    }
    pthread_mutex_unlock(&lock);
    free(request);
    return NULL;
}

char RegisterAppMonitor(void *window)
{
    pthread_mutex_lock(&lock);
    monitor = window;
    pthread_mutex_unlock(&lock);
    return 1;
}

void UnRegisterAppMonitor(void)
{
    pthread_mutex_lock(&lock);
    monitor = NULL;
    pthread_mutex_unlock(&lock);
}

/* Answers later, from a thread of its own, as the client does. */
char ConfigureCR(const uint16_t *text, uint32_t option)
{
    struct request *request;
    pthread_t thread;
    if (option != EMAIL_DISCOVERY && option != STORE_URL)
        return 0;
    request = calloc(1, sizeof *request);
    if (request == NULL)
        return 0;
    to_utf8(text, request->text, sizeof request->text);
    request->option = option;
    pthread_mutex_lock(&lock);
    request->generation = ++generation;
    pthread_mutex_unlock(&lock);
    if (pthread_create(&thread, NULL, answer, request) != 0) {
        free(request);
        return 0;
    }
    pthread_detach(thread);
    return 1;
}

void CancelConfigureCR(void)
{
    pthread_mutex_lock(&lock);
    generation++;
    pthread_mutex_unlock(&lock);
}

char TrustAccount(const uint16_t *account_id, int option)
{
    char id[TEXT_SIZE], accounts[LINE_SIZE];
    struct account account;
    int found;
    (void)option;
    to_utf8(account_id, id, sizeof id);
    pthread_mutex_lock(&lock);
    found = find_store(NULL, id, accounts, sizeof accounts) && find_account(accounts, id, &account);
    if (found)
        add_account(&account);
    pthread_mutex_unlock(&lock);
    return (char)found;
}

void GetPrimaryStore(uint16_t *name, int size)
{
    pthread_mutex_lock(&lock);
    to_utf16(trusted_count > 0 ? trusted[0].name : "", name, size > 0 ? (size_t)size : 0);
    pthread_mutex_unlock(&lock);
}

void GetPrimaryAccountId(uint16_t *id, int size)
{
    pthread_mutex_lock(&lock);
    to_utf16(trusted_count > 0 ? trusted[0].id : "", id, size > 0 ? (size_t)size : 0);
    pthread_mutex_unlock(&lock);
}

/* An empty BSTR: Mono's BSTR is a 4-byte byte length before the text, and Mono frees it. */
uint16_t *GetPluginsForAccount(const uint16_t *account_id)
{
    uint32_t *bstr = calloc(1, sizeof(uint32_t) + sizeof(uint16_t));
    (void)account_id;
    return bstr != NULL ? (uint16_t *)(bstr + 1) : NULL;
}

uint32_t GetUpdaterServiceTypeForAccount(const uint16_t *account_id)
{
    (void)account_id;
    return 0;
}

uint32_t GetUpdaterServiceTypeForPrimaryAccount(void)
{
    return 0;
}

char SendNotificationToClients(void)
{
    fprintf(stderr, "ConfigurationWizardPlugin stand-in: clients notified\n");
    return 1;
}
