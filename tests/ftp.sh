#!/usr/bin/env bash
# Starts an FTP server for the upload targets (Debian's python3-pyftpdlib) on 127.0.0.1:2121,
# user elvonex, password elvonex, root folder /tmp/elvonex-ftp, unless one runs.
set -euo pipefail
PORT=${ELVONEX_FTPPORT:-2121}
DIR=${ELVONEX_FTPDIR:-/tmp/elvonex-ftp}
if ! /usr/bin/python3 -c "import pyftpdlib" 2>/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq python3-pyftpdlib >/dev/null
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
  mkdir -p "$DIR"
  nohup /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$PORT" -w -d "$DIR" -u elvonex -P elvonex >/tmp/elvonex-ftp.log 2>&1 &
  for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.2; done
fi
