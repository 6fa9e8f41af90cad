/* Stand-in for Windows' kernel32, which Mono on Linux lacks: the two functions that IniFile
   imports, GetPrivateProfileString and WritePrivateProfileString, on a plain ini file.
   The build compiles it with gcc into libkernel32.so beside WinTestOnlineScore.exe. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The ini file as one string, or NULL where it is missing; '\' in the path is a folder separator. */
static char *read_file(const char *path, char *unix_path, size_t size)
{
    snprintf(unix_path, size, "%s", path);
    for (char *p = unix_path; *p; ++p)
    {
        if (*p == '\\')
        {
            *p = '/';
        }
    }
    FILE *file = fopen(unix_path, "rb");
    if (!file)
    {
        return NULL;
    }
    fseek(file, 0, SEEK_END);
    long length = ftell(file);
    rewind(file);
    char *text = malloc(length + 1);
    text[fread(text, 1, length, file)] = '\0';
    fclose(file);
    return text;
}

/* Cuts the blanks around [*start, end) and returns the length left. */
static size_t trim(const char **start, const char *end)
{
    while (*start < end && (**start == ' ' || **start == '\t'))
    {
        ++*start;
    }
    while (end > *start && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r'))
    {
        --end;
    }
    return end - *start;
}

static int same_name(const char *name, size_t length, const char *wanted)
{
    return length == strlen(wanted) && strncasecmp(name, wanted, length) == 0;
}

/* Reads the line [line, end): a "[section]" header gives 1 and sets *in_section, a "key=value"
   line of the key wanted within the section gives 2 and its value, any other line 0. */
static int read_line(const char *line, const char *end, const char *section, const char *key,
                     int *in_section, const char **value, size_t *value_length)
{
    const char *start = line;
    size_t length = trim(&start, end);
    if (length > 0 && *start == '[')
    {
        const char *close = memchr(start, ']', length);
        const char *name = start + 1;
        *in_section = close && same_name(name, trim(&name, close), section);
        return 1;
    }
    const char *equals = memchr(start, '=', length);
    if (!*in_section || !equals || !same_name(start, trim(&start, equals), key))
    {
        return 0;
    }
    *value = equals + 1;
    *value_length = trim(value, end);
    return 2;
}

int GetPrivateProfileString(const char *section, const char *key, const char *defaultStr,
                            char *retval, int size, const char *filePath)
{
    if (size <= 0)
    {
        return 0;
    }
    char path[4096];
    char *text = read_file(filePath, path, sizeof path);
    const char *value = defaultStr ? defaultStr : "";
    size_t length = strlen(value);
    int in_section = 0;
    for (const char *line = text; line && *line;)
    {
        const char *end = strchr(line, '\n');
        end = end ? end : line + strlen(line);
        if (read_line(line, end, section, key, &in_section, &value, &length) == 2)
        {
            break;
        }
        line = *end ? end + 1 : end;
    }
    if (length > (size_t)size - 1)
    {
        length = size - 1;
    }
    memcpy(retval, value, length);
    retval[length] = '\0';
    free(text);
    return (int)length;
}

long long WritePrivateProfileString(const char *section, const char *key, const char *val,
                                    const char *filePath)
{
    char path[4096];
    char *text = read_file(filePath, path, sizeof path);
    FILE *file = fopen(path, "wb");
    if (!file)
    {
        free(text);
        return 0;
    }
    int in_section = 0, written = 0;
    for (const char *line = text; line && *line;)
    {
        const char *end = strchr(line, '\n');
        end = end ? end : line + strlen(line);
        const char *value;
        size_t value_length;
        int was_in_section = in_section;
        int kind = read_line(line, end, section, key, &in_section, &value, &value_length);
        int replace = !written && (kind == 2 || (kind == 1 && was_in_section));
        if (replace)
        {
            fprintf(file, "%s=%s\n", key, val);
            written = 1;
        }
        if (!replace || kind == 1)
        {
            fprintf(file, "%.*s\n", (int)(end - line), line);
        }
        line = *end ? end + 1 : end;
    }
    if (!written)
    {
        if (!in_section)
        {
            fprintf(file, "[%s]\n", section);
        }
        fprintf(file, "%s=%s\n", key, val);
    }
    free(text);
    return fclose(file) == 0;
}
