/* Stand-in for the Windows spooler (winspool.Drv) where the OS is not Windows: each document that
 * WritePrinter sends is written as one file in the spool folder (TAGGY_SPOOL, default /var/spool/taggy),
 * under a folder named after the printer. OpenPrinterA opens only the names that CUPS, which the print
 * dialog lists, knows as printers. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>

typedef struct { char nome[256]; FILE *file; } Stampante;

/* From libcups.so.2; the destination is only checked for and freed. */
void *cupsGetNamedDest(void *http, const char *nome, const char *istanza);
void cupsFreeDests(int quante, void *destinazioni);

static const char *cartella_spool(void)
{
    const char *c = getenv("TAGGY_SPOOL");
    return c ? c : "/var/spool/taggy";
}

int OpenPrinterA(const char *nome, void **handle, void *predefinito)
{
    Stampante *s;
    void *coda;
    if (nome == NULL || *nome == 0 || strchr(nome, '/') != NULL) return 0;
    coda = cupsGetNamedDest(NULL, nome, NULL);
    if (coda == NULL) return 0;
    cupsFreeDests(1, coda);
    s = calloc(1, sizeof(Stampante));
    strncpy(s->nome, nome, sizeof(s->nome) - 1);
    *handle = s;
    return 1;
}

int StartDocPrinterA(void *handle, int livello, void *docinfo)
{
    Stampante *s = handle;
    char percorso[1024];
    struct timeval t;
    static int contatore = 0;
    snprintf(percorso, sizeof(percorso), "%s", cartella_spool());
    mkdir(percorso, 0777);
    snprintf(percorso, sizeof(percorso), "%s/%s", cartella_spool(), s->nome);
    mkdir(percorso, 0777);
    gettimeofday(&t, NULL);
    snprintf(percorso, sizeof(percorso), "%s/%s/%ld%06ld-%d.zpl", cartella_spool(), s->nome, (long)t.tv_sec, (long)t.tv_usec, ++contatore);
    s->file = fopen(percorso, "wb");
    return s->file != NULL;
}

int StartPagePrinter(void *handle) { return ((Stampante *)handle)->file != NULL; }

int WritePrinter(void *handle, const void *dati, int quanti, int *scritti)
{
    Stampante *s = handle;
    if (s->file == NULL) return 0;
    *scritti = (int)fwrite(dati, 1, quanti, s->file);
    return *scritti == quanti;
}

int EndPagePrinter(void *handle) { return 1; }

int EndDocPrinter(void *handle)
{
    Stampante *s = handle;
    if (s->file) { fclose(s->file); s->file = NULL; }
    return 1;
}

int ClosePrinter(void *handle)
{
    EndDocPrinter(handle);
    free(handle);
    return 1;
}
