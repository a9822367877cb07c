#!/usr/bin/env bash
# Builds the program, its tests and the stand-ins, then runs the tests under Mono and Xvfb
# against the SQL Server stand-in.
set -euo pipefail
cd "$(dirname "$0")"
. stubs/stubs.sh

build_stubs
dotnet build tests/GramlocTester.Tests/GramlocTester.Tests.csproj -nologo -v q

work=$(mktemp -d)
trap 'stop_sqlserver; rm -rf "$work"' EXIT
port=${SQLSERVER_TEST_PORT:-14331}
start_sqlserver "$port" "$work/test.db" > "$work/sqlserver.log"

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
status=0
GRAMLOC_TEST_CONNECT="Data Source=127.0.0.1,$port;User ID=test;Password=test" LD_PRELOAD="$kernel32_stub" \
    xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/GramlocTester.Tests/bin/Debug/net48/GramlocTester.Tests.dll -noappdomain | tee "$work/out.txt" || status=$?
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$work/out.txt" |
    awk '{ printf "tests: %d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
