#!/usr/bin/env bash
# Builds all projects (with the native stand-ins) and runs every test: the console and library
# tests on .NET, the window tests under Mono with a virtual X display.
set -u
cd "$(dirname "$0")/.."
dotnet build HSDAQ.slnx || exit 1
status=0
dotnet test tests/ConsoleTests/ConsoleTests.csproj --no-build || status=1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/WindowTests/bin/Debug/net48/WindowTests.dll -noshadow -noappdomain || status=1
exit $status
