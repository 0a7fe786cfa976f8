-- stubs/SqlServer (the SQL Server replacement): PostgreSQL made once in each new database before
-- anything else, so that translated T-SQL runs: SQL Server's built-in functions under their own
-- names, its case-insensitive collation, bit compared with 0 and 1, string + string, SUM/AVG of
-- int giving int, and its catalog views (sys.*, INFORMATION_SCHEMA) over PostgreSQL's catalog.

-- Case-insensitive, accent-sensitive, like SQL_Latin1_General_CP1_CI_AS.
CREATE COLLATION IF NOT EXISTS tsql_ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false);

-- 0 and 1 are stored into bit (boolean) columns as SQL Server does (INSERT … VALUES (1), DEFAULT ((0))).
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;

-- String parameters and variables compare as the columns do.
DO $$ BEGIN CREATE DOMAIN tsql_text AS text COLLATE tsql_ci; EXCEPTION WHEN duplicate_object THEN NULL; END $$;

-- The original case of the names made by T-SQL (PostgreSQL keeps them lower case).
CREATE TABLE IF NOT EXISTS tsql_names (lower_name text PRIMARY KEY, name text NOT NULL);
CREATE OR REPLACE FUNCTION tsql_name(n name) RETURNS text LANGUAGE sql STABLE AS
$$ SELECT coalesce((SELECT t.name FROM tsql_names t WHERE t.lower_name = n::text), n::text) $$;

CREATE SEQUENCE IF NOT EXISTS tsql_rowversion_seq;
CREATE OR REPLACE FUNCTION tsql_rowversion() RETURNS bytea LANGUAGE sql VOLATILE AS
$$ SELECT decode(lpad(to_hex(nextval('tsql_rowversion_seq')), 16, '0'), 'hex') $$;

-- After rows were inserted with their own identity values (SET IDENTITY_INSERT … ON).
CREATE OR REPLACE FUNCTION tsql_reseed(t regclass) RETURNS void LANGUAGE plpgsql AS $$
DECLARE c name; m bigint;
BEGIN
  FOR c IN SELECT attname FROM pg_attribute WHERE attrelid = t AND attidentity <> '' AND NOT attisdropped LOOP
    EXECUTE format('SELECT max(%I) FROM %s', c, t) INTO m;
    IF m IS NOT NULL THEN PERFORM setval(pg_get_serial_sequence(t::text, c), m); END IF;
  END LOOP;
END $$;

-- bit = 0/1
CREATE OR REPLACE FUNCTION tsql_bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql_bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql_int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $2 = ($1 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql_int_ne_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $2 <> ($1 <> 0) $$;
CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_bool_eq_int, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_bool_ne_int, COMMUTATOR = <>, NEGATOR = =);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_int_eq_bool, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_int_ne_bool, COMMUTATOR = <>, NEGATOR = =);

-- COALESCE(bit, 0) / ISNULL(bit, 1)
CREATE OR REPLACE FUNCTION tsql_coalesce(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2 <> 0) $$;
CREATE OR REPLACE FUNCTION tsql_coalesce(integer, boolean) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2::integer) $$;
CREATE OR REPLACE FUNCTION tsql_coalesce(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;
-- COALESCE (not ISNULL) takes the type of higher precedence: COALESCE(bit, int) is an int
CREATE OR REPLACE FUNCTION tsql_coalesce_p(boolean, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1::integer, $2) $$;
CREATE OR REPLACE FUNCTION tsql_coalesce_p(integer, boolean) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2::integer) $$;
CREATE OR REPLACE FUNCTION tsql_coalesce_p(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;

-- datetime ± a number of days
CREATE OR REPLACE FUNCTION tsql_ts_plus(timestamp, double precision) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 + $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION tsql_ts_minus(timestamp, double precision) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2 * interval '1 day' $$;
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = double precision, FUNCTION = tsql_ts_plus);
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = double precision, FUNCTION = tsql_ts_minus);

-- string + string
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- SUM and AVG of int are int, as in SQL Server (PostgreSQL gives bigint and numeric).
CREATE OR REPLACE FUNCTION tsql_sum_i2(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN $2 IS NULL THEN $1 ELSE coalesce($1, 0) + $2 END $$;
CREATE AGGREGATE tsql_sum(integer) (sfunc = int4pl, stype = integer);
CREATE AGGREGATE tsql_sum(smallint) (sfunc = tsql_sum_i2, stype = integer);
CREATE AGGREGATE tsql_sum(bigint) (sfunc = int8pl, stype = bigint);
CREATE AGGREGATE tsql_sum(numeric) (sfunc = numeric_add, stype = numeric);
CREATE AGGREGATE tsql_sum(double precision) (sfunc = float8pl, stype = double precision);
CREATE AGGREGATE tsql_sum(real) (sfunc = float4pl, stype = real);
CREATE OR REPLACE FUNCTION tsql_avg_i2(bigint[], smallint) RETURNS bigint[] LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN $2 IS NULL THEN $1 ELSE ARRAY[$1[1] + 1, $1[2] + $2] END $$;
CREATE OR REPLACE FUNCTION tsql_avg_int(bigint[]) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN $1[1] = 0 THEN NULL ELSE trunc($1[2]::numeric / $1[1])::integer END $$;
CREATE AGGREGATE tsql_avg(integer) (sfunc = int4_avg_accum, stype = bigint[], finalfunc = tsql_avg_int, initcond = '{0,0}');
CREATE AGGREGATE tsql_avg(smallint) (sfunc = tsql_avg_i2, stype = bigint[], finalfunc = tsql_avg_int, initcond = '{0,0}');
CREATE AGGREGATE tsql_avg(numeric) (sfunc = numeric_avg_accum, stype = internal, finalfunc = numeric_avg);
CREATE AGGREGATE tsql_avg(double precision) (sfunc = float8_accum, stype = double precision[], finalfunc = float8_avg, initcond = '{0,0,0}');

-- Date and time
-- GETDATE() is a datetime: 1/300 s steps, kept as the same microseconds that a datetime parameter of
-- that value is stored as (TdsTypes' decoding), so a row made with GETDATE() matches its own value
-- in an update's WHERE.
CREATE OR REPLACE FUNCTION tsql_datetime(t timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
SELECT date_trunc('day', t) + ((round(extract(epoch FROM t - date_trunc('day', t)) * 300)::bigint * 10000000 + 150) / 300 / 10) * interval '1 microsecond' $$;
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT tsql_datetime(statement_timestamp()::timestamp) $$;
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT tsql_datetime((statement_timestamp() AT TIME ZONE 'UTC')::timestamp) $$;
CREATE OR REPLACE FUNCTION dateadd(part text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
SELECT CASE part
  WHEN 'year' THEN d + make_interval(years => trunc(n)::int)
  WHEN 'quarter' THEN d + make_interval(months => 3 * trunc(n)::int)
  WHEN 'month' THEN d + make_interval(months => trunc(n)::int)
  WHEN 'week' THEN d + make_interval(weeks => trunc(n)::int)
  WHEN 'hour' THEN d + trunc(n) * interval '1 hour'
  WHEN 'minute' THEN d + trunc(n) * interval '1 minute'
  WHEN 'second' THEN d + trunc(n) * interval '1 second'
  WHEN 'millisecond' THEN d + trunc(n) * interval '1 millisecond'
  WHEN 'microsecond' THEN d + trunc(n) * interval '1 microsecond'
  WHEN 'nanosecond' THEN d + trunc(n / 1000) * interval '1 microsecond'
  ELSE d + make_interval(days => trunc(n)::int) END $$;
CREATE OR REPLACE FUNCTION datepart(part text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE part
  WHEN 'year' THEN extract(year FROM d)
  WHEN 'quarter' THEN extract(quarter FROM d)
  WHEN 'month' THEN extract(month FROM d)
  WHEN 'dayofyear' THEN extract(doy FROM d)
  WHEN 'day' THEN extract(day FROM d)
  WHEN 'week' THEN ceil((extract(doy FROM d) + extract(dow FROM date_trunc('year', d))) / 7.0)
  WHEN 'weekday' THEN extract(dow FROM d) + 1
  WHEN 'hour' THEN extract(hour FROM d)
  WHEN 'minute' THEN extract(minute FROM d)
  WHEN 'second' THEN floor(extract(second FROM d))
  WHEN 'millisecond' THEN floor(extract(milliseconds FROM d))::int % 1000
  WHEN 'microsecond' THEN floor(extract(microseconds FROM d))::int % 1000000
  WHEN 'nanosecond' THEN (floor(extract(microseconds FROM d))::int % 1000000) * 1000
  WHEN 'isowk' THEN extract(week FROM d) END::integer $$;
CREATE OR REPLACE FUNCTION datename(part text, d timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE part WHEN 'month' THEN to_char(d, 'FMMonth') WHEN 'weekday' THEN to_char(d, 'FMDay') ELSE datepart(part, d)::text END $$;
CREATE OR REPLACE FUNCTION datediff(part text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT (CASE part
  WHEN 'year' THEN extract(year FROM b) - extract(year FROM a)
  WHEN 'quarter' THEN (extract(year FROM b) - extract(year FROM a)) * 4 + extract(quarter FROM b) - extract(quarter FROM a)
  WHEN 'month' THEN (extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a)
  WHEN 'week' THEN ((b::date - extract(dow FROM b)::int) - (a::date - extract(dow FROM a)::int)) / 7
  WHEN 'hour' THEN extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600
  WHEN 'minute' THEN extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60
  WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))
  WHEN 'millisecond' THEN floor(extract(epoch FROM date_trunc('milliseconds', b) - date_trunc('milliseconds', a)) * 1000)
  WHEN 'microsecond' THEN floor(extract(epoch FROM b - a) * 1000000)
  ELSE b::date - a::date END)::integer $$;
-- The number 0 (and n) as a datetime: 1900-01-01 (plus n days).
CREATE OR REPLACE FUNCTION dateadd(part text, n double precision, d integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS
$$ SELECT dateadd(part, n, timestamp '1900-01-01' + d * interval '1 day') $$;
CREATE OR REPLACE FUNCTION datediff(part text, a integer, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT datediff(part, timestamp '1900-01-01' + a * interval '1 day', b) $$;
CREATE OR REPLACE FUNCTION datediff(part text, a timestamp, b integer) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT datediff(part, a, timestamp '1900-01-01' + b * interval '1 day') $$;
CREATE OR REPLACE FUNCTION year(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM d)::integer $$;
CREATE OR REPLACE FUNCTION month(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM d)::integer $$;
CREATE OR REPLACE FUNCTION day(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM d)::integer $$;
CREATE OR REPLACE FUNCTION eomonth(d timestamp) RETURNS date LANGUAGE sql IMMUTABLE AS $$ SELECT (date_trunc('month', d) + interval '1 month - 1 day')::date $$;
CREATE OR REPLACE FUNCTION datefromparts(y integer, m integer, d integer) RETURNS date LANGUAGE sql IMMUTABLE AS $$ SELECT make_date(y, m, d) $$;
CREATE OR REPLACE FUNCTION isdate(s text) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN PERFORM s::timestamp; RETURN 1; EXCEPTION WHEN others THEN RETURN 0; END $$;

-- Strings (SQL Server compares and searches them case-insensitively)
CREATE OR REPLACE FUNCTION len(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim(s COLLATE "default")) $$;
CREATE OR REPLACE FUNCTION datalength(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT 2 * length(s COLLATE "default") $$;
CREATE OR REPLACE FUNCTION datalength(b bytea) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length(b) $$;
CREATE OR REPLACE FUNCTION charindex(needle text, hay text) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN needle = '' THEN 0 ELSE strpos(lower(hay COLLATE "default"), lower(needle COLLATE "default")) END $$;
CREATE OR REPLACE FUNCTION charindex(needle text, hay text, start integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE WHEN p = 0 THEN 0 ELSE p + s - 1 END
FROM (SELECT greatest(start, 1) AS s) a, LATERAL (SELECT charindex(needle, substr(hay COLLATE "default", greatest(start, 1))) AS p) b $$;
CREATE OR REPLACE FUNCTION patindex(pattern text, s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT coalesce((SELECT m.i FROM generate_series(1, greatest(length(s COLLATE "default"), 1)) AS m(i)
  WHERE substr(s COLLATE "default", m.i) ILIKE ltrim(pattern COLLATE "default", '%') || CASE WHEN right(pattern, 1) = '%' THEN '' ELSE '%' END
  ORDER BY m.i LIMIT 1), 0) $$;
CREATE OR REPLACE FUNCTION space(n integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(' ', n) $$;
CREATE OR REPLACE FUNCTION stuff(s text, start integer, n integer, ins text) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT overlay(s COLLATE "default" PLACING ins FROM start FOR n) $$;
CREATE OR REPLACE FUNCTION isnumeric(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN s COLLATE "C" ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)([eE][-+]?[0-9]+)?\s*$' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION square(x double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT x * x $$;
CREATE OR REPLACE FUNCTION tsql_round(x numeric, n integer, f integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN f <> 0 THEN trunc(x, n) ELSE round(x, n) END $$;
-- CAST/CONVERT to a string type, written as SQL Server writes the value.
CREATE OR REPLACE FUNCTION tsql_str(x text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT x $$;
CREATE OR REPLACE FUNCTION tsql_str(x timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT to_char(x, 'Mon ') || lpad(extract(day FROM x)::text, 2) || to_char(x, ' YYYY ') || lpad(to_char(x, 'FMHH12:MI'), 5) || to_char(x, 'AM') $$;
CREATE OR REPLACE FUNCTION tsql_str(x uuid) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT upper(x::text) $$;
CREATE OR REPLACE FUNCTION tsql_str(x boolean) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN x THEN '1' WHEN NOT x THEN '0' END $$;
CREATE OR REPLACE FUNCTION tsql_str(x anyelement) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT x::text $$;

-- CONVERT(varchar, value, style)
CREATE OR REPLACE FUNCTION tsql_style(d timestamp, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT to_char(d, CASE style
  WHEN 1 THEN 'MM/DD/YY' WHEN 101 THEN 'MM/DD/YYYY' WHEN 3 THEN 'DD/MM/YY' WHEN 103 THEN 'DD/MM/YYYY'
  WHEN 10 THEN 'MM-DD-YY' WHEN 110 THEN 'MM-DD-YYYY' WHEN 11 THEN 'YY/MM/DD' WHEN 111 THEN 'YYYY/MM/DD'
  WHEN 12 THEN 'YYMMDD' WHEN 112 THEN 'YYYYMMDD' WHEN 8 THEN 'HH24:MI:SS' WHEN 108 THEN 'HH24:MI:SS'
  WHEN 7 THEN 'Mon DD, YY' WHEN 107 THEN 'Mon DD, YYYY' WHEN 6 THEN 'DD Mon YY' WHEN 106 THEN 'DD Mon YYYY'
  WHEN 20 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 21 THEN 'YYYY-MM-DD HH24:MI:SS.MS'
  WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 126 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS' WHEN 127 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS'
  ELSE 'Mon DD YYYY FMHH12:MIAM' END) $$;
CREATE OR REPLACE FUNCTION tsql_style(x double precision, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT x::text $$;
CREATE OR REPLACE FUNCTION tsql_style(x text, style integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT x $$;

-- Identity, ids, session
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;
CREATE OR REPLACE FUNCTION scope_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS $$
BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $$;
CREATE OR REPLACE FUNCTION db_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT current_database()::text $$;
CREATE OR REPLACE FUNCTION suser_sname() RETURNS text LANGUAGE sql STABLE AS $$ SELECT 'galsanex'::text $$;
CREATE OR REPLACE FUNCTION host_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT 'localhost'::text $$;

-- Catalog: OBJECT_ID, OBJECTPROPERTY and the sys views; names as T-SQL made them, compared case-insensitively.
CREATE OR REPLACE FUNCTION object_id(n text, t text DEFAULT NULL) RETURNS integer LANGUAGE sql STABLE AS $$
WITH x AS (SELECT lower(regexp_replace(regexp_replace(n COLLATE "default", '^.*[.]', ''), '[][]', '', 'g')) AS b)
SELECT coalesce(
  (SELECT c.oid::integer FROM pg_class c, x WHERE c.relname = x.b AND c.relkind IN ('r', 'v')
     AND c.relnamespace IN ('public'::regnamespace, pg_my_temp_schema()) LIMIT 1),
  (SELECT p.oid::integer FROM pg_proc p, x WHERE p.proname = x.b AND p.pronamespace = 'public'::regnamespace LIMIT 1),
  (SELECT k.oid::integer FROM pg_constraint k, x WHERE k.conname = x.b AND k.connamespace = 'public'::regnamespace LIMIT 1)) $$;
CREATE OR REPLACE FUNCTION objectproperty(id integer, prop text) RETURNS integer LANGUAGE sql STABLE AS $$
SELECT CASE lower(prop)
  WHEN 'isprimarykey' THEN (SELECT count(*) FROM pg_constraint WHERE oid = id::oid AND contype = 'p')
  WHEN 'isforeignkey' THEN (SELECT count(*) FROM pg_constraint WHERE oid = id::oid AND contype = 'f')
  WHEN 'isuniquecnst' THEN (SELECT count(*) FROM pg_constraint WHERE oid = id::oid AND contype = 'u')
  WHEN 'ischeckcnst' THEN (SELECT count(*) FROM pg_constraint WHERE oid = id::oid AND contype = 'c')
  WHEN 'isusertable' THEN (SELECT count(*) FROM pg_class WHERE oid = id::oid AND relkind = 'r')
  WHEN 'istable' THEN (SELECT count(*) FROM pg_class WHERE oid = id::oid AND relkind = 'r')
  WHEN 'isview' THEN (SELECT count(*) FROM pg_class WHERE oid = id::oid AND relkind = 'v')
  WHEN 'isprocedure' THEN 0
  WHEN 'isscalarfunction' THEN (SELECT count(*) FROM pg_proc WHERE oid = id::oid AND NOT proretset)
  WHEN 'istablefunction' THEN (SELECT count(*) FROM pg_proc WHERE oid = id::oid AND proretset)
  ELSE NULL END::integer $$;
CREATE OR REPLACE FUNCTION tsql_type_id(t oid) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE t WHEN 'uuid'::regtype THEN 36 WHEN 'integer'::regtype THEN 56 WHEN 'boolean'::regtype THEN 104
  WHEN 'smallint'::regtype THEN 52 WHEN 'bigint'::regtype THEN 127 WHEN 'numeric'::regtype THEN 106
  WHEN 'double precision'::regtype THEN 62 WHEN 'real'::regtype THEN 59 WHEN 'timestamp'::regtype THEN 61
  WHEN 'date'::regtype THEN 40 WHEN 'time'::regtype THEN 41 WHEN 'bytea'::regtype THEN 165
  WHEN 'character'::regtype THEN 239 WHEN 'text'::regtype THEN 231 ELSE 231 END $$;
CREATE OR REPLACE FUNCTION tsql_type_name(t oid) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE tsql_type_id(t) WHEN 36 THEN 'uniqueidentifier' WHEN 56 THEN 'int' WHEN 104 THEN 'bit' WHEN 52 THEN 'smallint'
  WHEN 127 THEN 'bigint' WHEN 106 THEN 'decimal' WHEN 62 THEN 'float' WHEN 59 THEN 'real' WHEN 61 THEN 'datetime'
  WHEN 40 THEN 'date' WHEN 41 THEN 'time' WHEN 165 THEN 'varbinary' WHEN 239 THEN 'nchar' ELSE 'nvarchar' END $$;

CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.objects AS
SELECT c.oid::integer AS object_id, tsql_name(c.relname) COLLATE tsql_ci AS name, 1 AS schema_id, 0 AS parent_object_id,
       (CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END)::text COLLATE tsql_ci AS type,
       (CASE c.relkind WHEN 'r' THEN 'USER_TABLE' ELSE 'VIEW' END)::text COLLATE tsql_ci AS type_desc,
       false AS is_ms_shipped, now()::timestamp AS create_date, now()::timestamp AS modify_date
  FROM pg_class c WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND c.relname NOT LIKE 'tsql\_%'
UNION ALL
SELECT p.oid::integer, tsql_name(p.proname) COLLATE tsql_ci, 1, 0,
       (CASE WHEN p.proretset THEN 'IF' ELSE 'FN' END)::text COLLATE tsql_ci,
       (CASE WHEN p.proretset THEN 'SQL_INLINE_TABLE_VALUED_FUNCTION' ELSE 'SQL_SCALAR_FUNCTION' END)::text COLLATE tsql_ci,
       false, now()::timestamp, now()::timestamp
  FROM pg_proc p WHERE p.pronamespace = 'public'::regnamespace AND p.proname::text IN (SELECT lower_name FROM tsql_names)
UNION ALL
SELECT k.oid::integer, tsql_name(k.conname) COLLATE tsql_ci, 1, k.conrelid::integer,
       (CASE k.contype WHEN 'p' THEN 'PK' WHEN 'f' THEN 'F' WHEN 'u' THEN 'UQ' ELSE 'C' END)::text COLLATE tsql_ci,
       (CASE k.contype WHEN 'p' THEN 'PRIMARY_KEY_CONSTRAINT' WHEN 'f' THEN 'FOREIGN_KEY_CONSTRAINT' WHEN 'u' THEN 'UNIQUE_CONSTRAINT' ELSE 'CHECK_CONSTRAINT' END)::text COLLATE tsql_ci,
       false, now()::timestamp, now()::timestamp
  FROM pg_constraint k WHERE k.connamespace = 'public'::regnamespace AND k.contype IN ('p', 'f', 'u', 'c');
CREATE OR REPLACE VIEW sys.tables AS SELECT * FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.views AS SELECT * FROM sys.objects WHERE type = 'V';
CREATE OR REPLACE VIEW sys.columns AS
SELECT a.attrelid::integer AS object_id, tsql_name(a.attname) COLLATE tsql_ci AS name, a.attnum::integer AS column_id,
       tsql_type_id(a.atttypid) AS system_type_id, tsql_type_id(a.atttypid) AS user_type_id,
       (CASE WHEN a.attlen > 0 THEN a.attlen WHEN a.atttypmod > 4 THEN 2 * (a.atttypmod - 4) ELSE -1 END)::smallint AS max_length,
       NOT a.attnotnull AS is_nullable, a.attidentity <> '' AS is_identity, a.attgenerated <> '' AS is_computed
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
 WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND a.attnum > 0 AND NOT a.attisdropped;
CREATE OR REPLACE VIEW sys.schemas AS SELECT 'dbo'::text COLLATE tsql_ci AS name, 1 AS schema_id, 1 AS principal_id;
CREATE OR REPLACE VIEW sys.database_principals AS
SELECT r.rolname::text COLLATE tsql_ci AS name, r.oid::integer AS principal_id, 'S'::text AS type, 'SQL_USER'::text AS type_desc
  FROM pg_roles r
UNION ALL SELECT v.n COLLATE tsql_ci, v.i, 'S', 'SQL_USER' FROM (VALUES ('dbo', 1), ('guest', 2), ('galsanex', 5)) AS v(n, i);
CREATE OR REPLACE VIEW sys.information_schema_tables AS
SELECT current_database()::text AS table_catalog, 'dbo'::text AS table_schema, o.name AS table_name,
       (CASE o.type WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END)::text AS table_type
  FROM sys.objects o WHERE o.type IN ('U', 'V');
CREATE OR REPLACE VIEW sys.information_schema_columns AS
SELECT current_database()::text AS table_catalog, 'dbo'::text AS table_schema, tsql_name(c.relname) COLLATE tsql_ci AS table_name,
       tsql_name(a.attname) COLLATE tsql_ci AS column_name, a.attnum::integer AS ordinal_position,
       tsql_type_name(a.atttypid) AS data_type, (CASE WHEN a.attnotnull THEN 'NO' ELSE 'YES' END)::text AS is_nullable,
       (CASE WHEN a.atttypmod > 4 AND tsql_type_id(a.atttypid) IN (231, 239) THEN a.atttypmod - 4 WHEN a.atttypid = 'text'::regtype THEN -1 END) AS character_maximum_length,
       pg_get_expr(d.adbin, d.adrelid) AS column_default
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
 WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND a.attnum > 0 AND NOT a.attisdropped;
CREATE OR REPLACE VIEW sys.information_schema_table_constraints AS
SELECT current_database()::text AS constraint_catalog, 'dbo'::text AS constraint_schema, tsql_name(k.conname) COLLATE tsql_ci AS constraint_name,
       current_database()::text AS table_catalog, 'dbo'::text AS table_schema, tsql_name(c.relname) COLLATE tsql_ci AS table_name,
       (CASE k.contype WHEN 'p' THEN 'PRIMARY KEY' WHEN 'f' THEN 'FOREIGN KEY' WHEN 'u' THEN 'UNIQUE' ELSE 'CHECK' END)::text AS constraint_type
  FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid WHERE c.relnamespace = 'public'::regnamespace;
CREATE OR REPLACE VIEW sys.information_schema_key_column_usage AS
SELECT current_database()::text AS constraint_catalog, 'dbo'::text AS constraint_schema, tsql_name(k.conname) COLLATE tsql_ci AS constraint_name,
       current_database()::text AS table_catalog, 'dbo'::text AS table_schema, tsql_name(c.relname) COLLATE tsql_ci AS table_name,
       tsql_name(a.attname) COLLATE tsql_ci AS column_name, u.ord::integer AS ordinal_position
  FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid
 CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS u(attnum, ord)
  JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = u.attnum
 WHERE c.relnamespace = 'public'::regnamespace AND k.contype IN ('p', 'u', 'f');
CREATE OR REPLACE VIEW sys.information_schema_routines AS
SELECT current_database()::text AS routine_catalog, 'dbo'::text AS routine_schema, o.name AS routine_name, 'FUNCTION'::text AS routine_type
  FROM sys.objects o WHERE o.type IN ('FN', 'IF');
