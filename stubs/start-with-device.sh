#!/usr/bin/env bash
# Starts the program with a stand-in for the OekoTemp controller (a device that is not on this
# machine): socat makes a pty pair, the device stand-in answers on one end from a state file, and
# the program is started with the LD_PRELOAD library that lets Mono open the other end. Type the
# printed port path into "Serielle Schnittstelle". What it started is ended when the program exits.
#
# Usage: stubs/start-with-device.sh [state file]   (default /tmp/oekotemp-state.txt, made from
# stubs/oekotemp-state.txt when missing; edit it while the program runs)
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
state="${1:-/tmp/oekotemp-state.txt}"
link=/tmp/oekotemp
device="$root/stubs/OekoTempDevice/bin/Debug/net48"

dotnet build "$root/stubs/OekoTempDevice" >/dev/null
dotnet build "$root/src" >/dev/null
[ -f "$state" ] || cp "$root/stubs/oekotemp-state.txt" "$state"

socat "pty,raw,echo=0,link=$link-A" "pty,raw,echo=0,link=$link-B" &
socat_pid=$!
device_pid=
trap 'kill $device_pid $socat_pid 2>/dev/null' EXIT
for i in $(seq 50); do [ -e "$link-B" ] && break; sleep 0.1; done
mono "$device/OekoTempDevice.exe" "$link-B" "$state" &
device_pid=$!

echo "Serielle Schnittstelle: $link-A   state file: $state"
cd "$root/src/bin/Debug/net48"
LD_PRELOAD="$device/libptyioctl.so" MONO_IOMAP=all LANG=de_DE.UTF-8 mono OekoTempPPC.exe
