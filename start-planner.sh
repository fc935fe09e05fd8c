#!/usr/bin/env bash
# Starts the planner. "service" (the default) runs the web service alone; "viewer" runs the desktop
# viewer, which starts the web service itself and stops it when it ends. Both are published into one
# folder (out/planner) with the web service's wwwroot/ and its apphost also named webservice.exe.
# The stand-ins (stubs/StandIns, here for the update check) run beside it on 127.0.0.1:5090, unless
# something answers there already.
set -euo pipefail
cd "$(dirname "$0")"
mode="${1:-service}"

dotnet publish 001_WebService/src/TORSATRA.WebService -c Release -o out/planner --nologo -v q
dotnet publish 004_TORSATRAWebViewer -c Release -o out/planner --nologo -v q
dotnet build stubs/StandIns -c Release -o out/standins --nologo -v q

if ! (exec 3<>/dev/tcp/127.0.0.1/5090) 2>/dev/null; then
    dotnet out/standins/StandIns.dll &
    standins=$!
    trap 'kill $standins 2>/dev/null || true' EXIT
fi

cd out/planner
if [ "$mode" = viewer ]; then
    # The viewer needs a display; Xvfb gives it one where there is none.
    xvfb-run -a ./TORSATRA.WebViewer
else
    ./webservice
fi
