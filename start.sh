#!/usr/bin/env bash
# Starts the game: builds everything, starts the game server stand-in (stubs/GameServer) on 127.0.0.1, then the
# Unity player stand-in (stubs/UnityPlayer) with the game; the server stops when the player ends.
# Arguments go to the player: --seconds N ends the run after N seconds of game time.
set -e
cd "$(dirname "$0")"
dotnet build QuickBoy.slnx -nologo -v q -clp:NoSummary
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll "$@"
