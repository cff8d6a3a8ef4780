#!/usr/bin/env bash
# Builds the solution and runs every test under Mono, inside Xvfb (the code touches Windows Forms).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build SMSGateway.sln
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
export MONO_IOMAP=all
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
