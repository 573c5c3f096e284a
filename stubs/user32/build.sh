#!/bin/sh
# Builds the user32.dll stand-in (libuser32.so) for running/testing the app under Mono on X11.
# Usage: build.sh [output folder]   (default: this script's folder)
# Needs gcc and libX11 headers (apt-get install -y gcc libx11-dev).
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here}
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libuser32.so" "$here/user32.c" -lX11 -lpthread
echo "built $out/libuser32.so"
