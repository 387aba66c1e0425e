#!/usr/bin/env bash
# Starts the Loqa web service stand-in (stubs/Loqa) on 127.0.0.1:8181, token "geheim", folder
# /tmp/elvonex-loqa, unless one runs.
set -euo pipefail
cd "$(dirname "$0")/.."
PORT=${ELVONEX_LOQAPORT:-8181}
if ! (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
  mkdir -p /tmp/elvonex-loqa
  nohup /usr/bin/python3 stubs/Loqa/loqa_stub.py "$PORT" /tmp/elvonex-loqa geheim >/tmp/elvonex-loqa.log 2>&1 &
  for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.2; done
fi
