/* Stand-in for WireGuard's embeddable tunnel.dll: it creates no adapter and no service, and
   returns 1 only when the config has an [Interface] section with a PrivateKey line. */
#include <iconv.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <uchar.h>

int WireGuardTunnelService(const char16_t *confFile)
{
    char path[4096], line[1024], *in = (char *)confFile, *out = path;
    size_t inLeft = 0, outLeft = sizeof path - 1;
    int inInterface = 0, ok = 0;
    FILE *f;

    while (confFile[inLeft]) inLeft++;
    inLeft *= 2;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    size_t converted = iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    *out = 0;
    if (converted == (size_t)-1 || !(f = fopen(path, "r"))) return 0;

    /* Section and key names are compared case-insensitively, as WireGuard reads them. */
    while (!ok && fgets(line, sizeof line, f))
    {
        char *p = line + strspn(line, " \t");
        if (*p == '[') inInterface = strncasecmp(p, "[Interface]", 11) == 0;
        else if (inInterface && strncasecmp(p, "PrivateKey", 10) == 0) ok = p[10 + strspn(p + 10, " \t")] == '=';
    }
    fclose(f);
    return ok;
}
