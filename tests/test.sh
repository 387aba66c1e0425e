#!/usr/bin/env bash
# Starts PostgreSQL (tests/db.sh), then builds the solution and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
bash tests/db.sh
dotnet test ElvoNex.sln
