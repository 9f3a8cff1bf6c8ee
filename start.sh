#!/usr/bin/env bash
# Builds the program and the modem-line shim, starts the unit stand-in, then the program.
# Arguments go to the stand-in (a config file for the unit to start with).
set -e
cd "$(dirname "$0")"
dotnet build src/TOVConfig.csproj -nologo -v q
gcc -shared -fPIC -o stubs/libptyshim.so stubs/ptyshim.c -ldl
log=$(mktemp)
python3 stubs/tov_unit.py "$@" > "$log" &
unit=$!
trap 'kill $unit 2>/dev/null; rm -f "$log"' EXIT
until grep -q FIFO "$log"; do sleep 0.1; done
cat "$log"
cd src/bin/Debug/net48
MONO_IOMAP=all LD_PRELOAD="$OLDPWD/stubs/libptyshim.so" mono TOVConfig.exe
