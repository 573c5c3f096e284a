#!/bin/sh
# Stand-in setup for running/testing the app here under Mono on X11: builds the desktop helper
# stand-in and the user32.dll stand-in and lays them out beside the app.
# Usage: setup.sh <app output folder>
#   <out>/plugin/{alimama_login,weibo_login,qq_jiankong,chatwin}.exe (+ LitJSON.dll)
#   <out>/libuser32.so and <out>/plugin/libuser32.so (Mono also looks beside the exe; set
#   LD_LIBRARY_PATH=<out> anyway so copies of chatwin.exe elsewhere find it too)
# Copy <out>/plugin/chatwin.exe to <qqquan_path>/<group>.exe (with LitJSON.dll) for group launchers.
set -e
[ -n "$1" ] || { echo "usage: $0 <app output folder>" >&2; exit 1; }
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1/plugin"
out=$(cd "$1" && pwd)
build="$here/bin/setup"
dotnet build "$here/desktop.csproj" -c Release -o "$build" -nologo -v q
for name in alimama_login weibo_login qq_jiankong chatwin; do
    cp "$build/desktop.exe" "$out/plugin/$name.exe"
done
cp "$build"/LitJSON.dll "$out/plugin/"
sh "$here/../user32/build.sh" "$out"
cp "$out/libuser32.so" "$out/plugin/"
echo "helpers in $out/plugin; run with LD_LIBRARY_PATH=$out MONO_IOMAP=all"
