#!/usr/bin/env bash
# Builds everything and runs the tests (README: "Build and test"). Run as root: it starts Debian's
# PostgreSQL and the SQL Server stand-in (stubs/SqlServer), creates the databases from
# 001_Caltevex/Database on a fresh PostgreSQL database, runs the tests, then stops the stand-in.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
export STANDIN_PORT="${STANDIN_PORT:-14330}"
dotnet build BMTool.sln -nologo -v quiet
# A fresh PostgreSQL database for the stand-in, then the stand-in itself.
bash stubs/SqlServer/start.sh stop
pg_ctlcluster 15 main start 2>/dev/null || service postgresql start >/dev/null 2>&1 || true
su postgres -c "psql -qc 'DROP DATABASE IF EXISTS standin WITH (FORCE)'" 2>/dev/null || true
bash stubs/SqlServer/start.sh
trap 'bash stubs/SqlServer/start.sh stop' EXIT
dotnet stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll --script 001_Caltevex/Database/*.sql
log="$(mktemp)"
status=0
dotnet test tests/BMTool.Tests.csproj --no-build -nologo 2>&1 | tee "$log" || status=$?
# The plain closing line: "N passed, N failed".
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' "$log" | tail -1
rm -f "$log"
exit $status
