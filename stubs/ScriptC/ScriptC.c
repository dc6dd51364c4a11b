/*
 * Stand-in for Cysavik.ScriptC.dll, the product's own native C-script engine, which is not
 * available. It has the six exports NativeScriptRunner imports and no script interpreter: the
 * engine context keeps the script path and plugin list it was made with, each step echoes the
 * request into the response and writes "<step> <script> <plugins>" as the message, and running a
 * whole script file only checks that it is given one. The struct layouts match NativeScriptRunner.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    char Port[8];
    int BaudRate;
    int Parity;
    int DtrEnable;
    int RtsEnable;
} SerialPortSettings;

typedef struct
{
    unsigned char Request[512];
    unsigned char Response[512];
    SerialPortSettings Settings;
    int Power;
    char Message[512];
} ScriptRequest;

typedef struct
{
    char *workPath;
    char *plugins;
} ScriptContext;

static char *copy(const char *text)
{
    return strdup(text ? text : "");
}

void *BSScriptCInit(const char *workPath, const char *plugins)
{
    ScriptContext *context = malloc(sizeof(ScriptContext));
    context->workPath = copy(workPath);
    context->plugins = copy(plugins);
    return context;
}

void BSScriptCExit(void *context)
{
    ScriptContext *c = context;
    if (c == NULL)
        return;
    free(c->workPath);
    free(c->plugins);
    free(c);
}

int BSScriptCExecute(void *context, const char *fileName, void *caseContext)
{
    return (context != NULL && fileName != NULL && *fileName != 0) ? 0 : -1;
}

static int step(void *context, ScriptRequest *data, const char *name)
{
    ScriptContext *c = context;
    if (c == NULL || data == NULL)
        return -1;
    memcpy(data->Response, data->Request, sizeof(data->Response));
    snprintf(data->Message, sizeof(data->Message), "%s %s %s", name, c->workPath, c->plugins);
    return 0;
}

int BSScriptCExecuteRequest(void *context, ScriptRequest *data)
{
    return step(context, data, "request");
}

int BSScriptCExecuteProcess(void *context, ScriptRequest *data)
{
    return step(context, data, "process");
}

int BSScriptCExecuteRespond(void *context, ScriptRequest *data)
{
    return step(context, data, "respond");
}
