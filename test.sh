#!/bin/bash
# Installs what is missing on this machine, builds the library, its example and its tests, starts
# the local NTP server, and runs the tests under Xvfb.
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

chronyd -x -f "$PWD/stubs/chrony.conf"
trap 'pkill -f "chronyd -x -f $PWD/stubs/chrony.conf"' EXIT
timeout 1200 xvfb-run -a dotnet test tests
