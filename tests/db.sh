#!/usr/bin/env bash
# Starts a private PostgreSQL 15 cluster on 127.0.0.1:5433 (user postgres, trust) unless one runs,
# and creates the database elvonex. The compat script and the schema are loaded through the SQL
# Server stand-in (StandInFabrik): the tests do so into their own database elvonex_test.
set -euo pipefail
PGBIN=/usr/lib/postgresql/15/bin
PGDATA_DIR=${ELVONEX_PGDATA:-/tmp/elvonex-pg}
PORT=${ELVONEX_PGPORT:-5433}
if [ ! -x "$PGBIN/pg_ctl" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql-15 >/dev/null
fi
if ! "$PGBIN/pg_isready" -q -h 127.0.0.1 -p "$PORT"; then
  if [ ! -f "$PGDATA_DIR/PG_VERSION" ]; then
    mkdir -p "$PGDATA_DIR" && chown postgres "$PGDATA_DIR"
    su postgres -c "$PGBIN/initdb -A trust -U postgres -D $PGDATA_DIR >/dev/null"
  fi
  su postgres -c "$PGBIN/pg_ctl -s -w -D $PGDATA_DIR -l $PGDATA_DIR/log -o '-h 127.0.0.1 -p $PORT -k /tmp' start"
fi
psql -q -h 127.0.0.1 -p "$PORT" -U postgres -tc "SELECT 1 FROM pg_database WHERE datname = 'elvonex'" | grep -q 1 \
  || psql -q -h 127.0.0.1 -p "$PORT" -U postgres -c "CREATE DATABASE elvonex"
