#!/usr/bin/env bash
# Builds and starts the game server stand-in and the example together; the server stops when the example ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo
dotnet build example/Example.csproj -v q -nologo
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 18080 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll
