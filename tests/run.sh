#!/usr/bin/env bash
# Builds the solution and the stand-ins, starts the SQL Server stand-in on a fresh database, and runs
# every test under Mono inside Xvfb (the code touches Windows Forms). The GSM modem and account
# stand-ins are started by the tests that use them.
set -euo pipefail
cd "$(dirname "$0")/.."
gcc -shared -fPIC -O2 -o stubs/gsm-modem/ptyshim.so stubs/gsm-modem/ptyshim.c -ldl
dotnet build SMSGateway.sln
dotnet build stubs/sqlserver/SqlServerStandIn.csproj -c Release -nologo -v q
db=$(mktemp -d)/SMSAllNew1.db
dotnet stubs/sqlserver/bin/Release/net10.0/SqlServerStandIn.dll ADVANCEDSMSALL/db/SMSAllNew1.sql "$db" > "$db.log" 2>&1 &
sqlserver=$!
trap 'kill $sqlserver 2>/dev/null || true' EXIT
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.2; done
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
export MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/gsm-modem/ptyshim.so
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
