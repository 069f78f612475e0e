#!/bin/bash
# Starts the site on http://127.0.0.1:8080: installs what it needs, builds, creates the database when it is
# missing, runs fastcgi-mono-server4 on 127.0.0.1:9000 and nginx in front of it. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
for c in mono fastcgi-mono-server4 nginx sqlite3 curl; do command -v $c > /dev/null || missing=1; done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light sqlite3 curl
fi
dotnet build src -nologo -v q
[ -f src/App_Data/db.sqlite ] || sqlite3 src/App_Data/db.sqlite < src/App_Data/db.sql
mkdir -p /tmp/test_mvc/tmp
fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p /tmp/test_mvc/ -c "$PWD/nginx.conf"
