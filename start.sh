#!/usr/bin/env bash
# Starts the game: the player stand-in loads the first scene and reads commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Player/Player.csproj -nologo -v q -clp:ErrorsOnly > /dev/null
exec mono stubs/Player/bin/Debug/net48/Player.exe "$@"
