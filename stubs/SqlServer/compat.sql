-- Stand-in for SQL Server: the T-SQL functions, types and operators that PostgreSQL lacks,
-- installed once into a new database.
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE DOMAIN public.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255);
CREATE DOMAIN public.datetime AS timestamp(3);
CREATE DOMAIN public.smalldatetime AS timestamp(0);
CREATE FUNCTION public.mssql_textcat(text, text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 || $2$$;
CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.mssql_textcat);
CREATE FUNCTION public.mssql_booleq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 = ($2 <> 0)$$;
CREATE FUNCTION public.mssql_boolne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 <> ($2 <> 0)$$;
CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.mssql_booleq, NEGATOR = OPERATOR(public.<>));
CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.mssql_boolne, NEGATOR = OPERATOR(public.=));
CREATE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$SELECT COALESCE($1, $2)$$;
CREATE FUNCTION public.isnull(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT COALESCE($1, $2 <> 0)$$;
CREATE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$SELECT statement_timestamp()::timestamp(3)$$;
CREATE FUNCTION public.len(text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$SELECT length(rtrim($1, ' '))$$;
CREATE FUNCTION public.dateadd(teil text, n integer, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower(teil)
    WHEN 'yy' THEN d + make_interval(years => n) WHEN 'year' THEN d + make_interval(years => n)
    WHEN 'mm' THEN d + make_interval(months => n) WHEN 'month' THEN d + make_interval(months => n)
    WHEN 'hh' THEN d + make_interval(hours => n) WHEN 'hour' THEN d + make_interval(hours => n)
    WHEN 'mi' THEN d + make_interval(mins => n) WHEN 'minute' THEN d + make_interval(mins => n)
    ELSE d + make_interval(days => n) END $$;
CREATE FUNCTION public.dateadd(teil text, n integer, d integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT public.dateadd(teil, n, timestamp '1900-01-01' + make_interval(days => d)) $$;
CREATE FUNCTION public.datediff(teil text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower(teil)
    WHEN 'yy' THEN extract(year FROM b)::int - extract(year FROM a)::int
    WHEN 'year' THEN extract(year FROM b)::int - extract(year FROM a)::int
    WHEN 'mm' THEN (extract(year FROM b)::int - extract(year FROM a)::int) * 12 + extract(month FROM b)::int - extract(month FROM a)::int
    WHEN 'month' THEN (extract(year FROM b)::int - extract(year FROM a)::int) * 12 + extract(month FROM b)::int - extract(month FROM a)::int
    ELSE b::date - a::date END $$;
CREATE FUNCTION public.datediff(teil text, a integer, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT public.datediff(teil, timestamp '1900-01-01' + make_interval(days => a), b) $$;
CREATE FUNCTION public.mssql_style(d timestamp, stil integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE stil WHEN 104 THEN to_char(d, 'DD.MM.YYYY') WHEN 112 THEN to_char(d, 'YYYYMMDD')
    WHEN 121 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS') ELSE to_char(d, 'YYYY-MM-DD HH24:MI:SS') END $$;
CREATE TABLE public.mssql_prozedur (name text PRIMARY KEY, parameter text NOT NULL, rumpf text NOT NULL);
