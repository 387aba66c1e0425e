#!/usr/bin/env bash
# Starts PostgreSQL (tests/db.sh) and the FTP server (tests/ftp.sh), then builds the solution and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
bash tests/db.sh
bash tests/ftp.sh
dotnet test ElvoNex.sln
