#!/bin/sh
# Serves the site on http://127.0.0.1:8080 until stopped: fastcgi-mono-server4 behind nginx.
# The event logs are read from the store that MONO_EVENTLOG_TYPE names, or from eventlog/ here.
cd "$(dirname "$0")"
export MONO_EVENTLOG_TYPE="${MONO_EVENTLOG_TYPE:-local:$PWD/eventlog}"
mkdir -p run src/App_Data
[ -f src/App_Data/LogParserWeb.db ] || sqlite3 src/App_Data/LogParserWeb.db < ../002_LogParserWebData/schema.sql
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 & fastcgi=$!
nginx -p "$PWD/" -c "$PWD/nginx.conf" & nginx=$!
trap 'kill $fastcgi $nginx' EXIT
trap 'exit' INT TERM
wait
