#!/usr/bin/env bash
# Installs (npm) and starts Azurite's blob service on 127.0.0.1:10000 unless it already runs.
set -euo pipefail
cd "$(dirname "$0")/../stubs/azurite"
[ -x node_modules/.bin/azurite-blob ] || npm install --no-audit --no-fund --loglevel=error
if ! (exec 3<>/dev/tcp/127.0.0.1/10000) 2>/dev/null; then
  mkdir -p ../../.run/azurite
  nohup node_modules/.bin/azurite-blob --blobHost 127.0.0.1 --blobPort 10000 --location ../../.run/azurite --silent --skipApiVersionCheck > ../../.run/azurite.log 2>&1 &
  for _ in $(seq 1 40); do (exec 3<>/dev/tcp/127.0.0.1/10000) 2>/dev/null && break; sleep 0.25; done
fi
