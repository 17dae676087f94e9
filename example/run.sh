#!/usr/bin/env bash
# The start: builds the game, starts the high-score stand-in on a free loopback port, and plays
# with http_proxy pointing at it (for the game's run only).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Host/Host.csproj -v q -nologo
dotnet build stubs/HighscoreServer/HighscoreServer.csproj -v q -nologo
log=$(mktemp)
# port 0: the system gives a free port, which the server prints ("Now listening on: ...")
dotnet stubs/HighscoreServer/bin/Debug/net10.0/HighscoreServer.dll --urls http://127.0.0.1:0 \
	--Secret LEADERBOARD_SECRET_PLACEHOLDER >"$log" 2>&1 &
server=$!
trap 'kill "$server" 2>/dev/null; wait "$server" 2>/dev/null; rm -f "$log"' EXIT
port=""
for _ in $(seq 100); do
	port=$(grep -oE 'Now listening on: http://127\.0\.0\.1:[0-9]+' "$log" | grep -oE '[0-9]+$' || true)
	[ -n "$port" ] && curl -sf --noproxy "*" -o /dev/null "http://127.0.0.1:$port/highscores/xml.php" && break
	kill -0 "$server" 2>/dev/null || { cat "$log"; echo "the high-score stand-in did not start"; exit 1; }
	port=""; sleep 0.1
done
[ -n "$port" ] || { cat "$log"; echo "the high-score stand-in did not answer"; exit 1; }
echo "High-score stand-in on 127.0.0.1:$port"
http_proxy="http://127.0.0.1:$port" dotnet example/Host/bin/Debug/net10.0/Host.dll "$@"
