#!/bin/bash
# Installs what is missing on this machine, builds the library, its example and its tests, starts
# the local NTP server and the symbols server's stand-in, and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

missing=""
for package in mono-devel libmono-system-windows-forms4.0-cil xvfb xauth chrony; do
	dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

dotnet build examples
dotnet build stubs/SymbolsServer

pgrep -f "chronyd -x -f $PWD/stubs/chrony.conf" >/dev/null || chronyd -x -f "$PWD/stubs/chrony.conf"
mono stubs/SymbolsServer/bin/Debug/net48/SymbolsServer.exe http://127.0.0.1:18080/ stubs/SymbolsServer/symbols.json &
trap 'kill %1; pkill -f "chronyd -x -f $PWD/stubs/chrony.conf"' EXIT
timeout 30 bash -c 'until (echo > /dev/tcp/127.0.0.1/18080) 2>/dev/null; do sleep 0.2; done'
timeout 1200 xvfb-run -a dotnet test tests
