#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build src/eCTDTool.csproj -nologo -v q
dotnet build tests/eCTDTool.Tests/eCTDTool.Tests.csproj -nologo -v q
out=tests/eCTDTool.Tests/bin/Debug/net48
# Mono's file dialogs open on the desktop folder and stop on a message box where it is missing.
mkdir -p "$HOME/Desktop"
# -noshadow: the runner must load eCTDTool.exe where its .config (dllmap) and native files are.
timeout 1800 xvfb-run -a mono "$out/xunit.console.exe" "$out/eCTDTool.Tests.dll" -noshadow
