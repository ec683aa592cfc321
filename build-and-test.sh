#!/usr/bin/env bash
# Builds everything and runs the tests (README: "Build and test").
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build BMTool.sln -nologo -v quiet
dotnet test tests/BMTool.Tests.csproj --no-build -nologo
