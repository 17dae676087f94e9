#!/usr/bin/env bash
# The start: builds the game, starts the high-score stand-in on a free loopback port, and plays
# with http_proxy pointing at it (for the game's run only).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Host/Host.csproj -v q -nologo
dotnet example/Host/bin/Debug/net10.0/Host.dll "$@"
