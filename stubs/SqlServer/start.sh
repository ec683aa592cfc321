#!/usr/bin/env bash
# SQL Server stand-in (stands in for Microsoft SQL Server): starts PostgreSQL, prepares the role and database,
# builds and starts the stand-in in the background. Run as root. `start.sh stop` stops the stand-in.
# Environment: STANDIN_PORT (14330), STANDIN_DIR (pid file and log; /tmp/sqlserver-standin).
set -euo pipefail
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
port="${STANDIN_PORT:-14330}"
dir="${STANDIN_DIR:-/tmp/sqlserver-standin}"
pidfile="$dir/standin.pid"
mkdir -p "$dir"

stop() {
  if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    kill "$(cat "$pidfile")"
    for _ in $(seq 50); do kill -0 "$(cat "$pidfile")" 2>/dev/null || break; sleep 0.1; done
  fi
  rm -f "$pidfile"
}

if [ "${1:-}" = "stop" ]; then stop; exit 0; fi

# PostgreSQL (Debian's cluster)
if ! pg_lsclusters -h 2>/dev/null | awk '{print $4}' | grep -q online; then
  pg_ctlcluster 15 main start 2>/dev/null || service postgresql start
fi
for _ in $(seq 50); do su postgres -c "psql -qtAc 'select 1'" >/dev/null 2>&1 && break; sleep 0.2; done
su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='standin'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create role standin login superuser password 'standin'\""
su postgres -c "psql -qtAc \"select 1 from pg_database where datname='standin'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create database standin owner standin encoding 'UTF8' template template0\""

if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  echo "stand-in already running (pid $(cat "$pidfile")) on port $port"; exit 0
fi

dotnet build "$here/SqlServerStandIn.csproj" -c Release -nologo -v q >"$dir/build.log" 2>&1 || { cat "$dir/build.log"; exit 1; }
dll="$(ls "$here"/bin/Release/net*/SqlServerStandIn.dll | head -1)"
nohup dotnet "$dll" --port "$port" >"$dir/standin.log" 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 100); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then echo "stand-in running on 127.0.0.1:$port (pid $(cat "$pidfile"), log $dir/standin.log)"; exit 0; fi
  kill -0 "$(cat "$pidfile")" 2>/dev/null || break
  sleep 0.2
done
echo "stand-in did not start; see $dir/standin.log" >&2; cat "$dir/standin.log" >&2; exit 1
