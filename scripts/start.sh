#!/usr/bin/env bash
# Starts the app as a user would on this machine: the blob storage emulator (Azurite), the server
# stand-in, then the app from its launcher activity. The console shows each page, alert and toast.
# Ctrl+C stops all three. FENBETO_SERVER (default http://127.0.0.1:5080) is the setting that
# points the app at the server.
set -euo pipefail
cd "$(dirname "$0")/.."
export FENBETO_SERVER=${FENBETO_SERVER:-http://127.0.0.1:5080}
export FENBETO_ONLINE=${FENBETO_ONLINE:-1}
export FENBETO_APPDATA=${FENBETO_APPDATA:-$PWD/.run/appdata}
mkdir -p .run "$FENBETO_APPDATA"

bash scripts/azurite.sh
dotnet build FenbeTo.slnx -v q -nologo >/dev/null

dotnet stubs/FenbeTo.Server/bin/Debug/net10.0/FenbeTo.Server.dll --urls "$FENBETO_SERVER" > .run/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until curl -s -o /dev/null "$FENBETO_SERVER/connect/token"; do sleep 0.5; done

cd .run && dotnet ../stubs/Launcher/bin/Debug/net10.0/Launcher.dll ../FenbeTo.Mobile.Droid/bin/Debug/net10.0/FenbeTo.Mobile.Droid.dll "$@"
