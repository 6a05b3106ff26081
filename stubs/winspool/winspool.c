/*
 * Stand-in for the Windows print spooler (winspool.drv) and the receipt printer, which this
 * machine lacks. Built as libwinspool.Drv.so beside BranoRia.exe, where Mono finds it for
 * DllImport("winspool.Drv"). Each document sent to printer NAME is appended to the file NAME.prn
 * in the working directory.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDataType;
} DOCINFOA;

typedef struct {
    char *name;
    FILE *doc;
} PRINTER;

int OpenPrinterA(const char *name, PRINTER **handle, void *defaults)
{
    (void)defaults;
    if (name == NULL || name[0] == '\0')
        return 0;
    *handle = calloc(1, sizeof(PRINTER));
    (*handle)->name = strdup(name);
    return 1;
}

int StartDocPrinterA(PRINTER *printer, int level, DOCINFOA *info)
{
    char path[4096];
    (void)level;
    if (info == NULL || info->pDataType == NULL || strcmp(info->pDataType, "RAW") != 0)
        return 0;
    snprintf(path, sizeof path, "%s.prn", printer->name);
    printer->doc = fopen(path, "ab");
    return printer->doc != NULL;
}

int StartPagePrinter(PRINTER *printer)
{
    return printer->doc != NULL;
}

int WritePrinter(PRINTER *printer, const void *bytes, int count, int *written)
{
    *written = (int)fwrite(bytes, 1, (size_t)count, printer->doc);
    return *written == count;
}

int EndPagePrinter(PRINTER *printer)
{
    return printer->doc != NULL;
}

int EndDocPrinter(PRINTER *printer)
{
    int ok = printer->doc != NULL && fclose(printer->doc) == 0;
    printer->doc = NULL;
    return ok;
}

int ClosePrinter(PRINTER *printer)
{
    free(printer->name);
    free(printer);
    return 1;
}
