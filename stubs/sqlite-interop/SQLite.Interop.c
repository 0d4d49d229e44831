/*
 * SQLite.Interop.dll for linux-arm64: a stand-in for the native interop library of
 * System.Data.SQLite, which no served package has for linux-arm64. It forwards to Debian's
 * libsqlite3 (libsqlite3-dev).
 *
 * System.Data.SQLite 1.0.115.5 (netstandard2.0) calls every native function through a hashed
 * entry point ("SI" + 16 hex digits, read with monodis from UnsafeNativeMethods). Only the ones
 * that Entity Framework 6 and this program reach are exported here; a missing one shows as
 * EntryPointNotFoundException. The *_interop helpers follow their managed signatures: strings
 * come back as a pointer plus a byte length. On open, the SQL functions that the EF6 provider's
 * SQL needs are registered: last_rows_affected(), CHARINDEX() and REVERSE().
 *
 * Build: gcc -shared -fPIC -O2 -o SQLite.Interop.dll SQLite.Interop.c -lsqlite3
 */
#include <string.h>
#include <sqlite3.h>

/* Plain forwards, each named by its hashed entry point. */
int SI9c6d7cd7b7d38055(sqlite3_stmt *s) { return sqlite3_step(s); }
int SIf8ee6276be88ce12(sqlite3_stmt *s) { return sqlite3_column_count(s); }
int SI4983499b64278231(sqlite3_stmt *s, int i) { return sqlite3_column_type(s, i); }
int SIbff6307869d58daf(sqlite3_stmt *s, int i) { return sqlite3_column_int(s, i); }
sqlite3_int64 SIf8364af380546f2d(sqlite3_stmt *s, int i) { return sqlite3_column_int64(s, i); }
int SIde347320a2d725fa(sqlite3_stmt *s, int i, int v) { return sqlite3_bind_int(s, i, v); }
int SIa618e7f1e95b5c32(sqlite3_stmt *s, int i) { return sqlite3_bind_null(s, i); }
int SI2bc16556d60ccfcd(sqlite3_stmt *s, int i, const char *v, int n, void (*d)(void *)) { return sqlite3_bind_text(s, i, v, n, d); }
int SI31a566678d8c54ab(sqlite3_stmt *s) { return sqlite3_bind_parameter_count(s); }
int SIb4089165600bb7f5(sqlite3_stmt *s) { return sqlite3_stmt_readonly(s); }
int SI3d45b939740dff51(sqlite3 *db) { return sqlite3_get_autocommit(db); }
int SI8e33e5864c547f3f(sqlite3 *db, int ms) { return sqlite3_busy_timeout(db, ms); }
int SI00b5de0dbe05adc8(void) { return sqlite3_libversion_number(); }
const char *SIdfd4d81e1791b463(int rc) { return sqlite3_errstr(rc); }
/* sqlite3_config is variadic; it is called with no argument, one int or two pointers. */
int SIa069da76968b7553(int op, void *a, void *b) { return sqlite3_config(op, a, b); }

/* Hooks: the managed side sets and clears them (all are cleared on close). */
void *SIfd52d1389825aac4(sqlite3 *db, int (*f)(void *), void *p) { return sqlite3_commit_hook(db, f, p); }
void *SIea4313bfab0cfe57(sqlite3 *db, void (*f)(void *), void *p) { return sqlite3_rollback_hook(db, f, p); }
void *SI546abd8b90c0f48d(sqlite3 *db, void (*f)(void *, int, const char *, const char *, sqlite3_int64), void *p) { return sqlite3_update_hook(db, f, p); }
int SI2c7820fd77bf7594(sqlite3 *db, int (*f)(void *, int, const char *, const char *, const char *, const char *), void *p) { return sqlite3_set_authorizer(db, f, p); }
int SI4ceb9ee614df7639(sqlite3 *db, int (*f)(void *, int), void *p) { return sqlite3_busy_handler(db, f, p); }
void SI0a8f1a0337a9feb7(sqlite3 *db, int n, int (*f)(void *), void *p) { sqlite3_progress_handler(db, n, f, p); }
int SI3f8b1cdb4dc92eff(sqlite3 *db, unsigned mask, int (*f)(unsigned, void *, void *, void *), void *p) { return sqlite3_trace_v2(db, mask, f, p); }

/* The *_interop helpers. */
int SIdbbe1b52f304f379(sqlite3_stmt *s) { return sqlite3_finalize(s); }   /* finalize_interop */
int SI7a4943591207dd14(sqlite3_stmt *s) { return sqlite3_reset(s); }      /* reset_interop */
int SI6e6c544c028b2de9(sqlite3 *db) { return sqlite3_changes(db); }       /* changes_interop */
int SIa1d7e21a548b910c(sqlite3 *db) { return sqlite3_close_v2(db); }      /* close_interop */

/* Strings go back as pointer + byte length. */
static const char *with_len(const char *p, int *len)
{
    *len = p ? (int)strlen(p) : 0;
    return p;
}

/* errmsg_interop, column_name_interop, column_decltype_interop, bind_parameter_name_interop */
const char *SI9bf461db9bf83c22(sqlite3 *db, int *len) { return with_len(sqlite3_errmsg(db), len); }
const char *SI64119fb980b7e962(sqlite3_stmt *s, int i, int *len) { return with_len(sqlite3_column_name(s, i), len); }
const char *SI8dd2c969f2a6a31e(sqlite3_stmt *s, int i, int *len) { return with_len(sqlite3_column_decltype(s, i), len); }
const char *SIa9b758d3ae2e9aea(sqlite3_stmt *s, int i, int *len) { return with_len(sqlite3_bind_parameter_name(s, i), len); }

/* column_text_interop */
const unsigned char *SIe2cb515ade8c0235(sqlite3_stmt *s, int i, int *len)
{
    const unsigned char *p = sqlite3_column_text(s, i);
    *len = sqlite3_column_bytes(s, i);
    return p;
}

/* prepare_interop: also hands back the unused rest of the SQL and its byte count. */
int SIdca7c218fe9393fb(sqlite3 *db, const char *sql, int n, sqlite3_stmt **stmt,
                       const char **rest, int *nrest)
{
    int rc = sqlite3_prepare_v2(db, sql, n, stmt, rest);
    *nrest = *rest ? n - (int)(*rest - sql) : 0;
    return rc;
}

/* last_rows_affected(): rows changed by the last INSERT, UPDATE or DELETE. */
static void last_rows_affected(sqlite3_context *c, int argc, sqlite3_value **argv)
{
    sqlite3_result_int(c, sqlite3_changes(sqlite3_context_db_handle(c)));
}

/* Length in bytes of the UTF-8 character starting with byte b. */
static int utf8_len(unsigned char b)
{
    return b < 0xc0 ? 1 : b < 0xe0 ? 2 : b < 0xf0 ? 3 : 4;
}

/* CHARINDEX(find, search [, start]): 1-based character position of find in search, 0 if absent. */
static void charindex(sqlite3_context *c, int argc, sqlite3_value **argv)
{
    const char *find = (const char *)sqlite3_value_text(argv[0]);
    const char *s = (const char *)sqlite3_value_text(argv[1]);
    int start = argc > 2 ? sqlite3_value_int(argv[2]) : 1, pos = 1;
    size_t n;
    if (!find || !s || (argc > 2 && sqlite3_value_type(argv[2]) == SQLITE_NULL)) {
        sqlite3_result_null(c);
        return;
    }
    n = strlen(find);
    for (; *s && pos < start; pos++)
        s += utf8_len((unsigned char)*s);
    for (; *s; pos++) {
        if (strncmp(s, find, n) == 0)
            break;
        s += utf8_len((unsigned char)*s);
    }
    sqlite3_result_int(c, *s || n == 0 ? pos : 0);
}

/* REVERSE(text): the characters in reverse order. */
static void reverse(sqlite3_context *c, int argc, sqlite3_value **argv)
{
    const char *s = (const char *)sqlite3_value_text(argv[0]);
    int n = sqlite3_value_bytes(argv[0]), i = 0, k;
    char *r;
    if (!s) {
        sqlite3_result_null(c);
        return;
    }
    r = sqlite3_malloc(n + 1);
    if (!r) {
        sqlite3_result_error_nomem(c);
        return;
    }
    while (i < n) {
        k = utf8_len((unsigned char)s[i]);
        if (i + k > n)
            k = n - i;
        memcpy(r + n - i - k, s + i, k);
        i += k;
    }
    r[n] = 0;
    sqlite3_result_text(c, r, n, sqlite3_free);
}

/* open_interop: opens the file and registers the SQL functions above. */
int SIfcfad09d1b0a60ec(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc == SQLITE_OK) {
        sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
        sqlite3_create_function(*db, "CHARINDEX", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
        sqlite3_create_function(*db, "CHARINDEX", 3, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
        sqlite3_create_function(*db, "REVERSE", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, reverse, 0, 0);
    }
    return rc;
}
