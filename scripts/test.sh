#!/usr/bin/env bash
# Builds the solution and runs every test; prints "N passed, N failed" at the end.
set -uo pipefail
cd "$(dirname "$0")/.."
bash scripts/azurite.sh
log=$(mktemp)
dotnet test FenbeTo.slnx 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
grep -oE "(Passed|Failed): +[0-9]+" "$log" | awk '{n[$1]+=$2} END {printf "%d passed, %d failed\n", n["Passed:"], n["Failed:"]}' 
rm -f "$log"
exit $status
