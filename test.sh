#!/usr/bin/env bash
# Builds BackEnd.sln, starts the stand-ins the tests talk to, and runs every test project under
# tests/: net10.0 ones with `dotnet test`, net48 ones with Mono's xunit console under Xvfb.
# Prints the totals of all runners as "N passed, N failed"; exits non-zero on any failure.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
RUN="$PWD/.run"
mkdir -p "$RUN"

dotnet build BackEnd.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

pids=()
stop_standins() { for p in "${pids[@]:-}"; do [ -n "$p" ] && kill "$p" 2>/dev/null; done; }
trap stop_standins EXIT
free_port() { python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
wait_port() { for _ in $(seq 150); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.2; done; return 1; }
# start NAME ARGS...: runs the stand-in stubs/NAME in the background, its output in $RUN/<name>.log.
start() { local name=$1; shift; dotnet "stubs/$name/bin/Debug/net10.0/$name.dll" "$@" >"$RUN/${name,,}.log" 2>&1 & pids+=($!); }
# ready PORT NAME: waits until the stand-in NAME listens on PORT, else says where its log is.
ready() { wait_port "$1" || echo "stand-in $2 did not start (see $RUN/${2,,}.log)"; }

# Dorlevel ERP REST stand-in, for NavSmartConfig's ERP check.
port=$(free_port)
start DorlevelRest --urls "http://127.0.0.1:$port"
ready "$port" DorlevelRest
export DORLEVEL_REST_URL="http://127.0.0.1:$port"

# SQL Server stand-in: a fresh data folder of its own (the README's Start keeps .run/sqlserver), sa's password made up for this run.
sql_port=$(free_port)
sql_password="Sa-$RANDOM$RANDOM"
rm -rf "$RUN/test-sqlserver"
start SqlServer "$sql_port" "$RUN/test-sqlserver" "$sql_password"

# Tiger REST stand-in, for the portal's Tiger report refresh (ErpRestServiceAddress below).
tiger_port=$(free_port)
start TigerRest --urls "http://127.0.0.1:$tiger_port"

# The settings file every program reads (DbConfigCls), pointing at the stand-ins on this machine.
export NAVSMART_CONFIG="$RUN/NavSmartConfig.json"
bridge_port=$(free_port)
cat >"$NAVSMART_CONFIG" <<EOF
{ "SqlServerName": "127.0.0.1,$sql_port", "DbName": "DORLEVEL", "UserName": "sa", "Password": "$sql_password",
  "Address": "127.0.0.1", "ErpBridgeServicePort": $bridge_port, "ErpType": 2, "ErpRestServiceAddress": "http://127.0.0.1:$tiger_port",
  "ErpUsername": "admin", "ErpPassword": "admin1", "ErpDatabaseName": "DORLEVEL" }
EOF
ready "$tiger_port" TigerRest
ready "$sql_port" SqlServer
# The Navigator database as NavSmartConfig makes it, with the run data (the bridge stand-in's users).
sqlcmd=(dotnet stubs/SqlCmd/bin/Debug/net10.0/SqlCmd.dll -S "127.0.0.1,$sql_port" -U sa -P "$sql_password")
{ "${sqlcmd[@]}" -Q "CREATE DATABASE DORLEVEL" &&
  "${sqlcmd[@]}" -d DORLEVEL -i NavSmartLib.Shared/DataAccess/Schema.sql,tests/DataLayer.Tests/run-data.sql,tests/DataLayer.Tests/run-snapshots.sql; } >"$RUN/sqlcmd.log" 2>&1 ||
  echo "the Navigator database was not made (see $RUN/sqlcmd.log)"

# ERP bridge stand-in, at ErpBridgeServicePort of the settings file.
start BridgeService
ready "$bridge_port" BridgeService

# Tiger ERP pipe stand-in (a server without licence), for the add-in's Tiger login: its pipe is a
# socket in this run's temporary folder, under the name Mono's add-in asks for (session 0).
export TMPDIR="$RUN/tmp"
mkdir -p "$TMPDIR"
start TigerPipe DORLEVEL_EXTEND0 "127.0.0.1,$sql_port" DORLEVEL sa "$sql_password" admin:admin1

# Video service stand-in, for 009's video executers.
video_port=$(free_port)
start VideoService "$video_port"
ready "$video_port" VideoService
export DORLEVEL_VIDEO_SERVICE="http://127.0.0.1:$video_port/YouTube"

runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
passed=0; failed=0
for proj in tests/*/*.csproj; do
  name=$(basename "$proj" .csproj); dir=$(dirname "$proj")
  if grep -q '<TargetFramework>net48' "$proj"; then
    out=$(xvfb-run -a mono "$runner" "$dir/bin/Debug/net48/$name.dll" -noshadow 2>&1)
    echo "$out" | grep -vE '^\s*$' | tail -n 40
    line=$(echo "$out" | grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" | tail -n 1)
    if [ -z "$line" ]; then failed=$((failed + 1)); continue; fi
    read -r t e f s <<<"$(echo "$line" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')"
    passed=$((passed + t - f - s)); failed=$((failed + f + e))
  else
    out=$(dotnet test "$proj" --no-build -nologo 2>&1)
    echo "$out" | grep -vE '^\s*$' | tail -n 40
    line=$(echo "$out" | grep -E "Failed: +[0-9]+, Passed: +[0-9]+" | tail -n 1)
    if [ -z "$line" ]; then failed=$((failed + 1)); continue; fi
    read -r f p <<<"$(echo "$line" | sed -E 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/\1 \2/')"
    passed=$((passed + p)); failed=$((failed + f))
  fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
