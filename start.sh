#!/usr/bin/env bash
# The start: builds the game and the game-server stand-in, starts the server on this machine, then runs
# the game, which reads typed commands from standard input until quit or the end of the input.
cd "$(dirname "$0")"
for project in Game.csproj stubs/GameServer/GameServer.csproj; do
	out=$(dotnet build -v q -nologo "$project" 2>&1) || { echo "$out" >&2; exit 1; }
done
port=${GAME_SERVER_PORT:-8085}
export GAME_SERVER_URL=${GAME_SERVER_URL:-http://127.0.0.1:$port/}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" >> server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
dotnet bin/Debug/net10.0/Game.dll
