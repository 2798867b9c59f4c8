/* Stand-in for KERNEL32.DLL on Mono: the three INI calls that INI_Library imports
 * (GetPrivateProfileString, GetPrivateProfileInt, WritePrivateProfileString), done on the
 * INI file with GLib's GKeyFile. INI_Librarys.dll.config maps KERNEL32.DLL to this library.
 * Mono passes the strings as UTF-8; the file names keep their Windows backslashes. */
#include <glib.h>
#include <stdlib.h>
#include <string.h>

/* Loads the file into a new GKeyFile; a missing file gives an empty one. */
static GKeyFile *load(const char *lpFileName, char **path, gboolean *ok)
{
    GKeyFile *kf = g_key_file_new();
    GError *err = NULL;
    *path = g_strdelimit(g_strdup(lpFileName), "\\", '/');
    *ok = g_key_file_load_from_file(kf, *path, G_KEY_FILE_KEEP_COMMENTS, &err)
          || g_error_matches(err, G_FILE_ERROR, G_FILE_ERROR_NOENT);
    g_clear_error(&err);
    return kf;
}

static char *get_value(const char *lpAppName, const char *lpKeyName, const char *lpFileName)
{
    char *path;
    gboolean ok;
    GKeyFile *kf = load(lpFileName, &path, &ok);
    char *value = g_key_file_get_value(kf, lpAppName, lpKeyName, NULL);
    g_key_file_free(kf);
    g_free(path);
    return value;
}

/* Copies the value, or lpDefault when it is absent, cut to nSize - 1 bytes; returns its length. */
int GetPrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
                            char *lpReturnedString, int nSize, const char *lpFileName)
{
    char *value = get_value(lpAppName, lpKeyName, lpFileName);
    const char *src = value ? value : (lpDefault ? lpDefault : "");
    size_t n = strlen(src);
    if (n > (size_t)nSize - 1)
    {
        n = nSize - 1;
        while (n > 0 && (src[n] & 0xC0) == 0x80) /* UTF-8 の途中では切らない */
            n--;
    }
    memcpy(lpReturnedString, src, n);
    lpReturnedString[n] = '\0';
    g_free(value);
    return (int)n;
}

/* The number written under the key, or nDefault when the key is absent. */
int GetPrivateProfileInt(const char *lpAppName, const char *lpKeyName, int nDefault, const char *lpFileName)
{
    char *value = get_value(lpAppName, lpKeyName, lpFileName);
    int result = value ? (int)strtol(value, NULL, 10) : nDefault;
    g_free(value);
    return result;
}

/* Sets the value; a NULL lpString deletes the key, a NULL lpKeyName the whole section.
 * Returns nonzero on success. */
int WritePrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpString,
                              const char *lpFileName)
{
    char *path;
    gboolean ok;
    GKeyFile *kf = load(lpFileName, &path, &ok);
    if (ok)
    {
        if (lpKeyName == NULL)
            g_key_file_remove_group(kf, lpAppName, NULL);
        else if (lpString == NULL)
            g_key_file_remove_key(kf, lpAppName, lpKeyName, NULL);
        else
            g_key_file_set_value(kf, lpAppName, lpKeyName, lpString);
        ok = g_key_file_save_to_file(kf, path, NULL);
    }
    g_key_file_free(kf);
    g_free(path);
    return ok;
}
