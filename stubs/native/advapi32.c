/* Stand-in for advapi32 LogonUser where the OS is not Windows: checks the name and password against
 * this machine's own accounts (/etc/shadow). The domain must be "." or this machine's name. */
#include <crypt.h>
#include <shadow.h>
#include <string.h>
#include <unistd.h>

static void da_utf16(const unsigned short *s, char *out, size_t n)
{
    size_t i = 0;
    while (s && s[i] && i < n - 1) { out[i] = (char)s[i]; i++; }
    out[i] = 0;
}

int LogonUser(const unsigned short *utente, const unsigned short *dominio, const unsigned short *password,
              int tipo, int provider, void **token)
{
    char u[256], d[256], p[256], host[256];
    struct spwd *sp;
    const char *calcolata;
    da_utf16(utente, u, sizeof(u));
    da_utf16(dominio, d, sizeof(d));
    da_utf16(password, p, sizeof(p));
    gethostname(host, sizeof(host));
    if (d[0] && strcmp(d, ".") != 0 && strcasecmp(d, host) != 0) return 0;
    sp = getspnam(u);
    if (sp == NULL || sp->sp_pwdp == NULL || sp->sp_pwdp[0] == '!' || sp->sp_pwdp[0] == '*') return 0;
    calcolata = crypt(p, sp->sp_pwdp);
    if (calcolata == NULL || strcmp(calcolata, sp->sp_pwdp) != 0) return 0;
    *token = (void *)1;
    return 1;
}
