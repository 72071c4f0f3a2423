#!/usr/bin/env bash
# ./site.sh start: builds the site and serves it at http://127.0.0.1:$PORT/ (PORT=8080) until stopped.
# ./site.sh test: builds the site and its tests, serves the site on a fresh database made from
# App_Data/schema.sql and tests/data.sql, runs the tests, and stops what it started.
set -e
cd "$(dirname "$0")"
web=$PWD/src/VELRORA-
port=${PORT:-8080}
db=$web/App_Data/Database1.sqlite

npm install --no-audit --no-fund --loglevel=error
mkdir -p "$web/Scripts" "$web/Files"
cp node_modules/jquery/dist/jquery.min.js node_modules/jquery-validation/dist/jquery.validate.min.js "$web/Scripts/"
dotnet build src/VELRORA.csproj -nologo -v q
if [ "$1" = test ]; then
    dotnet build tests/Tests.csproj -nologo -v q
    rm -f "$db"
fi
if [ ! -f "$db" ]; then
    sqlite3 "$db" < "$web/App_Data/schema.sql"
    if [ "$1" = test ]; then sqlite3 "$db" < tests/data.sql; fi
fi

conf=$(mktemp)
sed -e "s|WEBROOT|$web|; s|FASTCGI_PORT|$((port + 1))|; s|PORT|$port|" nginx.conf > "$conf"
fastcgi-mono-server4 /loglevels=Error /applications=/:"$web" /socket=tcp:127.0.0.1:$((port + 1)) &
fastcgi=$!
nginx -c "$conf" &
trap "kill $fastcgi $!" EXIT
for i in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$port/" && break
    sleep 1
done
echo "VELRORA serves http://127.0.0.1:$port/"
if [ "$1" = test ]; then
    SITE_URL=http://127.0.0.1:$port mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Tests.dll
else
    wait
fi
