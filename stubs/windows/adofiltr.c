/*
 * Stand-in for ActiveSync's adofiltr.dll (DesktopAdoceSync.AdoceSync), which copies database
 * tables between the device and the desktop. Here both databases are SQLite files (the database
 * stand-ins keep them so): DEVICETODESKTOP and DESKTOPTODEVICE copy the tables of TableList
 * ("Table1..Table2..", or every table when it is empty) with their rows from one file into the
 * other. A table already in the target is replaced only with Overwrite set; Sync (keeping the
 * two in step later) has no counterpart and is ignored. Returns 0, or E_FAIL.
 * libsqlite3 is loaded at run time.
 */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0u
#define E_FAIL 0x80004005u
#define SQLITE_OK 0
#define SQLITE_ROW 100

static int (*db_open)(const char *, void **);
static int (*db_close)(void *);
static int (*db_exec)(void *, const char *, void *, void *, char **);
static int (*db_prepare)(void *, const char *, int, void **, const char **);
static int (*db_bind_text)(void *, int, const char *, int, void *);
static int (*db_step)(void *);
static const unsigned char *(*db_column_text)(void *, int);
static int (*db_finalize)(void *);

static int load_sqlite(void)
{
    void *lib;
    if (db_open)
        return 1;
    lib = dlopen("libsqlite3.so.0", RTLD_LAZY);
    if (!lib)
        return 0;
    db_close = dlsym(lib, "sqlite3_close");
    db_exec = dlsym(lib, "sqlite3_exec");
    db_prepare = dlsym(lib, "sqlite3_prepare_v2");
    db_bind_text = dlsym(lib, "sqlite3_bind_text");
    db_step = dlsym(lib, "sqlite3_step");
    db_column_text = dlsym(lib, "sqlite3_column_text");
    db_finalize = dlsym(lib, "sqlite3_finalize");
    db_open = dlsym(lib, "sqlite3_open");
    return db_open != NULL;
}

static char *unix_path(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* Copies one table (its CREATE statement and rows) from src into main. */
static int copy_table(void *db, const char *table, int overwrite)
{
    void *st;
    char *sql = NULL, *stmt;
    int exists, ok = 0;

    if (db_prepare(db, "SELECT sql FROM src.sqlite_master WHERE type='table' AND name=?", -1, &st, NULL) != SQLITE_OK)
        return 0;
    db_bind_text(st, 1, table, -1, NULL);
    if (db_step(st) == SQLITE_ROW)
        sql = strdup((const char *)db_column_text(st, 0));
    db_finalize(st);
    if (!sql)
        return 0;

    db_prepare(db, "SELECT 1 FROM main.sqlite_master WHERE type='table' AND name=?", -1, &st, NULL);
    db_bind_text(st, 1, table, -1, NULL);
    exists = db_step(st) == SQLITE_ROW;
    db_finalize(st);

    stmt = malloc(strlen(sql) + 4 * strlen(table) + 128);
    if (exists && !overwrite)
        goto done;
    if (exists) {
        sprintf(stmt, "DROP TABLE main.\"%s\"", table);
        if (db_exec(db, stmt, NULL, NULL, NULL) != SQLITE_OK)
            goto done;
    }
    if (db_exec(db, sql, NULL, NULL, NULL) != SQLITE_OK)
        goto done;
    sprintf(stmt, "INSERT INTO main.\"%s\" SELECT * FROM src.\"%s\"", table, table);
    ok = db_exec(db, stmt, NULL, NULL, NULL) == SQLITE_OK;
done:
    free(stmt);
    free(sql);
    return ok;
}

static unsigned int copy_tables(const char *from, const char *to, const char *tableList, short overwrite)
{
    char *src = unix_path(from), *dst = unix_path(to);
    void *db = NULL, *st;
    int ok;

    if (!load_sqlite() || db_open(dst, &db) != SQLITE_OK) {
        free(src);
        free(dst);
        return E_FAIL;
    }
    db_prepare(db, "ATTACH DATABASE ? AS src", -1, &st, NULL);
    db_bind_text(st, 1, src, -1, NULL);
    db_step(st);
    ok = db_finalize(st) == SQLITE_OK && db_exec(db, "BEGIN", NULL, NULL, NULL) == SQLITE_OK;

    if (ok && tableList && *tableList) {
        char *list = strdup(tableList), *name = list, *sep;
        while (ok && *name) {
            sep = strstr(name, "..");
            if (sep)
                *sep = 0;
            ok = copy_table(db, name, overwrite);
            name = sep ? sep + 2 : name + strlen(name);
        }
        free(list);
    } else if (ok) {
        char **names = NULL;
        int n = 0;
        db_prepare(db, "SELECT name FROM src.sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'", -1, &st, NULL);
        while (db_step(st) == SQLITE_ROW) {
            names = realloc(names, (n + 1) * sizeof *names);
            names[n++] = strdup((const char *)db_column_text(st, 0));
        }
        db_finalize(st);
        for (int i = 0; i < n; i++) {
            ok = ok && copy_table(db, names[i], overwrite);
            free(names[i]);
        }
        free(names);
    }
    db_exec(db, ok ? "COMMIT" : "ROLLBACK", NULL, NULL, NULL);
    db_exec(db, "DETACH DATABASE src", NULL, NULL, NULL);
    db_close(db);
    free(src);
    free(dst);
    return ok ? S_OK : E_FAIL;
}

unsigned int DEVICETODESKTOP(const char *desktopLocation, const char *tableList, int sync, short overwrite,
                             const char *deviceLocation)
{
    (void)sync;
    return copy_tables(deviceLocation, desktopLocation, tableList, overwrite);
}

unsigned int DESKTOPTODEVICE(const char *desktopLocation, const char *tableList, int sync, short overwrite,
                             const char *deviceLocation)
{
    (void)sync;
    return copy_tables(desktopLocation, deviceLocation, tableList, overwrite);
}
