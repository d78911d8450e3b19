#!/usr/bin/env bash
# Builds the game, the engine stand-in, the player and the tests, then runs the tests under Mono.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly || exit 1
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
MONO_IOMAP=all mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -xml tests/bin/results.xml "$@"
status=$?
counts=$(grep -o '<assembly [^>]*>' tests/bin/results.xml 2>/dev/null | head -1)
passed=$(echo "$counts" | sed -n 's/.* passed="\([0-9]*\)".*/\1/p')
failed=$(echo "$counts" | sed -n 's/.* failed="\([0-9]*\)".*/\1/p')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
