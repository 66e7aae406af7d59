#!/bin/sh
# Builds all three parts and the tests, serves the site, runs every test, and stops the site again.
set -e
cd "$(dirname "$0")"
export MONO_EVENTLOG_TYPE="local:$(mktemp -d)"
dotnet build tests
003_LogParserWebWeb/start.sh & site=$!
trap 'kill $site' EXIT
for i in $(seq 60); do curl -so /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
dotnet test tests --no-build
