#!/bin/bash
# Builds the site, starts it on a fresh database and runs the tests in tests/ against it over HTTP.
cd "$(dirname "$0")"
rm -f src/App_Data/db.sqlite
setsid ./start.sh > /tmp/test_mvc.log 2>&1 &
site=$!
trap "kill -- -$site" EXIT
for i in $(seq 900); do
    curl -sf -o /dev/null http://127.0.0.1:8080/ && break
    kill -0 $site 2> /dev/null || break
    sleep 2
done
curl -sf -o /dev/null http://127.0.0.1:8080/ || { cat /tmp/test_mvc.log; exit 1; }
SITE=http://127.0.0.1:8080 dotnet test tests
