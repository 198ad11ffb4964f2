/*
 * Plain stand-in for the EPANET toolkit (Epanet2.dll), built as libEpanet2.so: it exports the EN*
 * functions the program calls, with the signatures of its P/Invoke declarations, and hands each on
 * to epanet-js (EPANET's toolkit compiled to WebAssembly) in a node child process. The process runs
 * Epanet2/bridge.js beside this library; it is started at the first call and kept for the next ones.
 * One request a line (a JSON array: function name, then the arguments), one answer a line (the
 * toolkit's return code, then the out values, tab-separated).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <spawn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/types.h>
#include <sys/wait.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* The code returned when the node process cannot be started or answers nothing. */
#define BRIDGE_ERROR 250
#define BRIDGE_ERROR_TEXT "Epanet2 stand-in: the node process running Epanet2/bridge.js does not answer"

extern char **environ;

static pthread_mutex_t bridge_lock = PTHREAD_MUTEX_INITIALIZER;
static pid_t bridge_pid = 0;
static int bridge_socket = -1;
static FILE *bridge_answers = NULL;
static char *answer_line = NULL;
static size_t answer_size = 0;

typedef struct
{
    char *data;
    size_t length;
    size_t capacity;
} request;

static void put(request *r, const char *text, size_t n)
{
    if (r->length + n + 1 > r->capacity)
    {
        size_t capacity = r->capacity ? r->capacity : 256;
        while (r->length + n + 1 > capacity)
            capacity *= 2;
        r->data = realloc(r->data, capacity);
        r->capacity = capacity;
    }
    memcpy(r->data + r->length, text, n);
    r->length += n;
    r->data[r->length] = '\0';
}

static void put_text(request *r, const char *text)
{
    put(r, text, strlen(text));
}

static void begin(request *r, const char *name)
{
    r->data = NULL;
    r->length = r->capacity = 0;
    put_text(r, "[\"");
    put_text(r, name);
    put_text(r, "\"");
}

static void arg_string(request *r, const char *s)
{
    char escape[8];
    put_text(r, ",");
    if (s == NULL)
    {
        put_text(r, "null");
        return;
    }
    put_text(r, "\"");
    for (const unsigned char *c = (const unsigned char *)s; *c; c++)
    {
        if (*c == '"' || *c == '\\')
        {
            escape[0] = '\\';
            escape[1] = (char)*c;
            put(r, escape, 2);
        }
        else if (*c < 0x20)
        {
            snprintf(escape, sizeof escape, "\\u%04x", *c);
            put_text(r, escape);
        }
        else
        {
            put(r, (const char *)c, 1);
        }
    }
    put_text(r, "\"");
}

static void arg_int(request *r, int value)
{
    char text[32];
    snprintf(text, sizeof text, ",%d", value);
    put_text(r, text);
}

static void arg_float(request *r, float value)
{
    char text[48];
    snprintf(text, sizeof text, ",%.9g", (double)value);
    put_text(r, text);
}

static void arg_floats(request *r, const float *values, int count)
{
    char text[48];
    put_text(r, ",[");
    for (int i = 0; i < count; i++)
    {
        snprintf(text, sizeof text, i ? ",%.9g" : "%.9g", (double)values[i]);
        put_text(r, text);
    }
    put_text(r, "]");
}

static void stop_bridge(void)
{
    if (bridge_answers)
        fclose(bridge_answers);
    if (bridge_socket >= 0)
        close(bridge_socket);
    if (bridge_pid > 0)
        waitpid(bridge_pid, NULL, 0);
    bridge_answers = NULL;
    bridge_socket = -1;
    bridge_pid = 0;
}

/* Epanet2/bridge.js in the folder this library was loaded from. */
static int bridge_script(char *path, size_t size)
{
    Dl_info info;
    if (!dladdr((void *)&bridge_script, &info) || info.dli_fname == NULL)
        return -1;
    const char *slash = strrchr(info.dli_fname, '/');
    if (slash == NULL)
        snprintf(path, size, "Epanet2/bridge.js");
    else
        snprintf(path, size, "%.*s/Epanet2/bridge.js", (int)(slash - info.dli_fname), info.dli_fname);
    return 0;
}

static int start_bridge(void)
{
    char script[4096];
    int sockets[2];
    if (bridge_script(script, sizeof script) != 0)
        return -1;
    if (socketpair(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0, sockets) != 0)
        return -1;
    posix_spawn_file_actions_t actions;
    posix_spawn_file_actions_init(&actions);
    posix_spawn_file_actions_adddup2(&actions, sockets[1], 0);
    posix_spawn_file_actions_adddup2(&actions, sockets[1], 1);
    char *argv[] = {"node", script, NULL};
    int failed = posix_spawnp(&bridge_pid, "node", &actions, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&actions);
    close(sockets[1]);
    if (failed)
    {
        fprintf(stderr, "Epanet2 stand-in: cannot start node: %s\n", strerror(failed));
        close(sockets[0]);
        bridge_pid = 0;
        return -1;
    }
    bridge_socket = sockets[0];
    bridge_answers = fdopen(fcntl(bridge_socket, F_DUPFD_CLOEXEC, 0), "r");
    if (bridge_answers == NULL)
    {
        stop_bridge();
        return -1;
    }
    return 0;
}

static int send_all(const char *data, size_t length)
{
    while (length > 0)
    {
        ssize_t sent = send(bridge_socket, data, length, MSG_NOSIGNAL);
        if (sent < 0)
        {
            if (errno == EINTR)
                continue;
            return -1;
        }
        data += sent;
        length -= (size_t)sent;
    }
    return 0;
}

/*
 * Sends the request and reads the answer into the out values named by outs:
 * 'i' int*, 'f' float*, 's' char* (the whole text), 'n' char* then its size (ENgeterror).
 * An out value the answer does not give is set to zero (an empty text).
 */
static int call(request *r, const char *outs, ...)
{
    int code = BRIDGE_ERROR;
    char *fields = NULL;
    put_text(r, "]\n");
    pthread_mutex_lock(&bridge_lock);
    if (bridge_socket < 0 && start_bridge() != 0)
        goto done;
    if (send_all(r->data, r->length) != 0 || getline(&answer_line, &answer_size, bridge_answers) < 0)
    {
        fprintf(stderr, "%s\n", BRIDGE_ERROR_TEXT);
        stop_bridge();
        goto done;
    }
    answer_line[strcspn(answer_line, "\r\n")] = '\0';
    char *next = answer_line;
    char *field = strsep(&next, "\t");
    code = atoi(field);
    fields = next;
done:;
    va_list args;
    va_start(args, outs);
    for (const char *o = outs; *o; o++)
    {
        field = fields ? strsep(&fields, "\t") : NULL;
        switch (*o)
        {
        case 'i':
            *va_arg(args, int *) = field ? atoi(field) : 0;
            break;
        case 'f':
            *va_arg(args, float *) = field ? (float)strtod(field, NULL) : 0.0f;
            break;
        case 's':
            strcpy(va_arg(args, char *), field ? field : "");
            break;
        case 'n':
        {
            char *text = va_arg(args, char *);
            int size = va_arg(args, int);
            const char *value = field ? field : (code == BRIDGE_ERROR ? BRIDGE_ERROR_TEXT : "");
            if (size > 0)
                snprintf(text, (size_t)size, "%s", value);
            break;
        }
        }
    }
    va_end(args);
    pthread_mutex_unlock(&bridge_lock);
    free(r->data);
    return code;
}

typedef void (*progress_callback)(char *message);

/* The WebAssembly engine passes no progress messages, so the callback is not called. */
EXPORT int ENepanet(char *f1, char *f2, char *f3, progress_callback pviewprog)
{
    request r;
    (void)pviewprog;
    begin(&r, "ENepanet");
    arg_string(&r, f1);
    arg_string(&r, f2);
    arg_string(&r, f3);
    return call(&r, "");
}

EXPORT int ENopen(char *f1, char *f2, char *f3)
{
    request r;
    begin(&r, "ENopen");
    arg_string(&r, f1);
    arg_string(&r, f2);
    arg_string(&r, f3);
    return call(&r, "");
}

/* Calls without arguments nor out values. */
#define NO_ARGUMENTS(name)            \
    EXPORT int name(void)             \
    {                                 \
        request r;                    \
        begin(&r, #name);             \
        return call(&r, "");          \
    }

NO_ARGUMENTS(ENclose)
NO_ARGUMENTS(ENsolveH)
NO_ARGUMENTS(ENopenH)
NO_ARGUMENTS(ENcloseH)
NO_ARGUMENTS(ENsolveQ)
NO_ARGUMENTS(ENopenQ)
NO_ARGUMENTS(ENcloseQ)
NO_ARGUMENTS(ENsaveH)
NO_ARGUMENTS(ENreport)
NO_ARGUMENTS(ENresetreport)

/* Calls with one text argument and no out value. */
#define ONE_TEXT(name)                \
    EXPORT int name(char *text)       \
    {                                 \
        request r;                    \
        begin(&r, #name);             \
        arg_string(&r, text);         \
        return call(&r, "");          \
    }

ONE_TEXT(ENaddpattern)
ONE_TEXT(ENsavehydfile)
ONE_TEXT(ENusehydfile)
ONE_TEXT(ENsaveinpfile)
ONE_TEXT(ENsetreport)
ONE_TEXT(ENwriteline)

/* Calls with one int argument and no out value. */
#define ONE_INT(name)                 \
    EXPORT int name(int value)        \
    {                                 \
        request r;                    \
        begin(&r, #name);             \
        arg_int(&r, value);           \
        return call(&r, "");          \
    }

ONE_INT(ENinitH)
ONE_INT(ENinitQ)
ONE_INT(ENsetstatusreport)

/* Calls with one int out value only. */
#define INT_OUT(name)                 \
    EXPORT int name(int *value)       \
    {                                 \
        request r;                    \
        begin(&r, #name);             \
        return call(&r, "i", value);  \
    }

INT_OUT(ENgetflowunits)
INT_OUT(ENgetversion)
INT_OUT(ENrunH)
INT_OUT(ENnextH)
INT_OUT(ENrunQ)
INT_OUT(ENnextQ)
INT_OUT(ENstepQ)

/* Calls looking up an index by ID. */
#define INDEX_OF(name)                       \
    EXPORT int name(char *id, int *index)    \
    {                                        \
        request r;                           \
        begin(&r, #name);                    \
        arg_string(&r, id);                  \
        return call(&r, "i", index);         \
    }

INDEX_OF(ENgetnodeindex)
INDEX_OF(ENgetlinkindex)
INDEX_OF(ENgetpatternindex)

/* Calls looking up an ID by index. */
#define ID_OF(name)                          \
    EXPORT int name(int index, char *id)     \
    {                                        \
        request r;                           \
        begin(&r, #name);                    \
        arg_int(&r, index);                  \
        return call(&r, "s", id);            \
    }

ID_OF(ENgetnodeid)
ID_OF(ENgetlinkid)
ID_OF(ENgetpatternid)

/* Calls with an int argument and an int out value. */
#define INT_INT_OUT(name)                    \
    EXPORT int name(int code, int *value)    \
    {                                        \
        request r;                           \
        begin(&r, #name);                    \
        arg_int(&r, code);                   \
        return call(&r, "i", value);         \
    }

INT_INT_OUT(ENgetnodetype)
INT_INT_OUT(ENgetlinktype)
INT_INT_OUT(ENgetpatternlen)
INT_INT_OUT(ENgetcount)
INT_INT_OUT(ENgettimeparam)

/* Calls with two int arguments and a float out value. */
#define INT_INT_FLOAT_OUT(name)                           \
    EXPORT int name(int index, int code, float *value)    \
    {                                                     \
        request r;                                        \
        begin(&r, #name);                                 \
        arg_int(&r, index);                               \
        arg_int(&r, code);                                \
        return call(&r, "f", value);                      \
    }

INT_INT_FLOAT_OUT(ENgetnodevalue)
INT_INT_FLOAT_OUT(ENgetlinkvalue)
INT_INT_FLOAT_OUT(ENgetpatternvalue)

/* Calls setting a float value by two int arguments. */
#define INT_INT_FLOAT(name)                              \
    EXPORT int name(int index, int code, float value)    \
    {                                                    \
        request r;                                       \
        begin(&r, #name);                                \
        arg_int(&r, index);                              \
        arg_int(&r, code);                               \
        arg_float(&r, value);                            \
        return call(&r, "");                             \
    }

INT_INT_FLOAT(ENsetnodevalue)
INT_INT_FLOAT(ENsetlinkvalue)
INT_INT_FLOAT(ENsetpatternvalue)

EXPORT int ENgetlinknodes(int index, int *node1, int *node2)
{
    request r;
    begin(&r, "ENgetlinknodes");
    arg_int(&r, index);
    return call(&r, "ii", node1, node2);
}

EXPORT int ENgetcontrol(int index, int *type, int *linkindex, float *setting, int *nodeindex, float *level)
{
    request r;
    begin(&r, "ENgetcontrol");
    arg_int(&r, index);
    return call(&r, "iifif", type, linkindex, setting, nodeindex, level);
}

EXPORT int ENgetoption(int code, float *value)
{
    request r;
    begin(&r, "ENgetoption");
    arg_int(&r, code);
    return call(&r, "f", value);
}

EXPORT int ENgetqualtype(int *qualcode, int *tracenode)
{
    request r;
    begin(&r, "ENgetqualtype");
    return call(&r, "ii", qualcode, tracenode);
}

EXPORT int ENsetcontrol(int index, int type, int linkindex, float setting, int nodeindex, float level)
{
    request r;
    begin(&r, "ENsetcontrol");
    arg_int(&r, index);
    arg_int(&r, type);
    arg_int(&r, linkindex);
    arg_float(&r, setting);
    arg_int(&r, nodeindex);
    arg_float(&r, level);
    return call(&r, "");
}

EXPORT int ENsetpattern(int index, float *f, int n)
{
    request r;
    begin(&r, "ENsetpattern");
    arg_int(&r, index);
    arg_floats(&r, f, n);
    return call(&r, "");
}

EXPORT int ENsetqualtype(int qualcode, char *chemname, char *chemunits, char *tracenode)
{
    request r;
    begin(&r, "ENsetqualtype");
    arg_int(&r, qualcode);
    arg_string(&r, chemname);
    arg_string(&r, chemunits);
    arg_string(&r, tracenode);
    return call(&r, "");
}

EXPORT int ENsettimeparam(int code, int value)
{
    request r;
    begin(&r, "ENsettimeparam");
    arg_int(&r, code);
    arg_int(&r, value);
    return call(&r, "");
}

EXPORT int ENsetoption(int code, float value)
{
    request r;
    begin(&r, "ENsetoption");
    arg_int(&r, code);
    arg_float(&r, value);
    return call(&r, "");
}

EXPORT int ENgeterror(int errcode, char *errmsg, int n)
{
    request r;
    begin(&r, "ENgeterror");
    arg_int(&r, errcode);
    return call(&r, "n", errmsg, n);
}
