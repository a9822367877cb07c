#!/usr/bin/env bash
# Starts GramlocTester under Mono with the stand-ins from stubs/: the SQL Server stand-in on
# 127.0.0.1 (port SQLSERVER_PORT, 14330 by default, database file GRAMLOC_DB) and the KERNEL32
# INI functions. It stops the SQL Server stand-in when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
. stubs/stubs.sh

build_stubs
dotnet build GramlocTester.csproj -nologo -v q

trap stop_sqlserver EXIT
start_sqlserver "${SQLSERVER_PORT:-14330}" "${GRAMLOC_DB:-$PWD/gramloc.db}"
LD_PRELOAD="$kernel32_stub" mono bin/Debug/net48/GramlocTester.exe
