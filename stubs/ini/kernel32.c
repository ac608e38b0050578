/* Stand-in for Kernel32.dll's GetPrivateProfileString, which Mono on Linux does not have.
 * Reads an INI file: section and key matched without case, value trimmed, the default when the
 * file, section or key is missing; copies at most size-1 characters and a NUL, returns the length.
 * Uploader.exe.config maps Kernel32.dll to this library (libkernel32.so beside Uploader.exe). */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (isspace((unsigned char)*s)) s++;
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    char line[4096];
    const char *value = def;
    int inSection = 0, length;
    FILE *file = fopen(filePath, "r");

    while (file && fgets(line, sizeof line, file)) {
        char *s = trim(line), *mark;
        if (*s == '[') {
            if ((mark = strchr(s, ']')) != NULL) *mark = '\0';
            inSection = strcasecmp(trim(s + 1), section) == 0;
        } else if (inSection && (mark = strchr(s, '=')) != NULL) {
            *mark = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                value = trim(mark + 1);
                break;
            }
        }
    }
    length = (int)strlen(value);
    if (length > size - 1) length = size - 1;
    memcpy(retVal, value, length);
    retVal[length] = '\0';
    if (file) fclose(file);
    return length;
}
