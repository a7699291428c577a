#!/usr/bin/env bash
# Builds the console with its stand-ins from stubs/, then
#   bash run.sh test    runs the tests (needs a display: DISPLAY set, or xvfb-run -a)
#   bash run.sh start   starts the license service stand-in on a free port, then the console;
#                       the stand-in stops when the console ends
set -euo pipefail
cd "$(dirname "$0")"

# user32 stand-in: Mono looks for the DllImport names USER32.DLL and User32.dll
mkdir -p stubs/user32/bin
gcc -shared -fPIC -o stubs/user32/bin/libUSER32.DLL.so stubs/user32/user32.c
ln -sf libUSER32.DLL.so stubs/user32/bin/libUser32.dll.so
export LD_LIBRARY_PATH="$PWD/stubs/user32/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

case "${1:-}" in
test)
    dotnet test LicenseAccountConsole.sln
    ;;
start)
    dotnet build LicenseAccountConsole.sln
    port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
    log=$(mktemp)
    mono stubs/LicenseService/bin/Debug/net48/LicenseService.exe "$port" stubs/LicenseService/sample.xml > "$log" 2>&1 &
    service=$!
    trap 'kill $service 2>/dev/null || true; rm -f "$log"' EXIT
    until grep -q listening "$log"; do
        kill -0 $service 2>/dev/null || { cat "$log"; exit 1; }
        sleep 0.2
    done
    mono src/bin/Debug/net48/LicenseAccountConsole.exe
    ;;
*)
    echo "usage: bash run.sh test|start" >&2
    exit 2
    ;;
esac
