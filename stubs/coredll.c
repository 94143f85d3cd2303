/* Stand-in for coredll.dll, the Windows CE system library, which this machine lacks.
   It holds only the three calls PocketLight makes: power requirements are kept in a list
   and reported on stderr, and ShellExecuteEx opens a file with xdg-open. */
#include <iconv.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

extern char **environ;

typedef struct Requirement
{
    struct Requirement *next;
    char *device;
} Requirement;

static Requirement *_requirements;

void *SetPowerRequirement(const char *device, int state, uint32_t flags, void *systemState, uint32_t stateFlags)
{
    Requirement *r = malloc(sizeof *r);
    r->device = strdup(device);
    r->next = _requirements;
    _requirements = r;
    fprintf(stderr, "%s held at D%d\n", device, state);
    return r;
}

uint32_t ReleasePowerRequirement(void *handle)
{
    for (Requirement **p = &_requirements; *p; p = &(*p)->next)
    {
        if (*p == handle)
        {
            Requirement *r = *p;
            *p = r->next;
            fprintf(stderr, "%s released\n", r->device);
            free(r->device);
            free(r);
            return 0;
        }
    }
    return 87; /* ERROR_INVALID_PARAMETER */
}

/* The fields up to lpFile of ShellExecuteInfo, as Mono lays out the class. */
typedef struct
{
    uint32_t cbSize;
    uint32_t fMask;
    void *hwnd;
    const uint16_t *lpVerb;
    const uint16_t *lpFile;
} ShellExecuteInfo;

static char *ToUtf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length])
        length++;
    size_t inLeft = 2 * length, outLeft = 4 * length + 1;
    char *in = (char *)text, *result = calloc(outLeft, 1), *out = result;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    return result;
}

int ShellExecuteEx(ShellExecuteInfo *info)
{
    char *verb = ToUtf8(info->lpVerb), *file = ToUtf8(info->lpFile);
    int ok = strcasecmp(verb, "open") == 0 && access(file, F_OK) == 0;
    if (ok)
    {
        char *argv[] = { "xdg-open", file, NULL };
        pid_t pid;
        ok = posix_spawnp(&pid, "xdg-open", NULL, NULL, argv, environ) == 0;
    }
    free(verb);
    free(file);
    return ok;
}
