#!/usr/bin/env bash
# Starts the 001 web app on http://127.0.0.1:8080/: the stand-ins (stubs/StandIns on http://127.0.0.1:5090/,
# unless they answer already), the SQL Server stand-in (stubs/TdsServer on 127.0.0.1:1433, database
# .run/RoadioDB.db, unless something answers there already), the SMTP server on 127.0.0.1:3535 (aiosmtpd, keeping
# each message in the maildir .run/mail, unless something answers there already), fastcgi-mono-server4 on
# 127.0.0.1:9000 with src/WebService as web root, and nginx with nginx.conf. Builds them first unless --no-build is
# given. Runs until stopped, and stops what it started.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(dirname "$here")"
if [ "${1:-}" != "--no-build" ]; then
    dotnet build "$here/src/WebService/WebService.csproj"
    dotnet build "$root/stubs/StandIns/StandIns.csproj"
    dotnet build "$root/stubs/TdsServer/TdsServer.csproj"
fi
mkdir -p "$here/.run" "$here/src/WebService/App_Data/Files/BlueDartBill"
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
if ! (exec 3<>/dev/tcp/127.0.0.1/5090) 2>/dev/null; then
    dotnet "$root/stubs/StandIns/bin/Debug/net10.0/StandIns.dll" &
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    dotnet "$root/stubs/TdsServer/bin/Debug/net10.0/TdsServer.dll" --database "$here/.run/RoadioDB.db" \
        --schema "$here/src/WebService/Models/RoadioDB.sql" &
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/3535) 2>/dev/null; then
    aiosmtpd -n -l 127.0.0.1:3535 -c aiosmtpd.handlers.Mailbox "$here/.run/mail" &
fi
(cd "$here/src/WebService/" && exec fastcgi-mono-server4 /applications=/:"$here/src/WebService/" /socket=tcp:127.0.0.1:9000) &
nginx -p "$here/" -c nginx.conf &
wait
