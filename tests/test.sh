#!/usr/bin/env bash
# Starts PostgreSQL (tests/db.sh), the FTP server (tests/ftp.sh) and the Loqa stand-in (tests/loqa.sh), then builds the solution and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
bash tests/db.sh
bash tests/ftp.sh
bash tests/loqa.sh
dotnet test ElvoNex.sln
