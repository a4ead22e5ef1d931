#!/usr/bin/env bash
# Builds the stand-ins: the display stand-in (libuser32.so) into the folder given as $1, next to
# DalnoVio.exe, and the stand-in game to the exe path that Program.Init builds in stubs/install.
set -e
lib=$(cd "$1" && pwd)
cd "$(dirname "$0")"
gcc -shared -fPIC -o "$lib/libuser32.so" user32.c
exe=$(grep -o '"[A-Za-z]*\.exe"' ../src/Program.cs | head -1 | tr -d '"')
mkdir -p install/bin/release_optimized
mcs -nologo -out:"install/bin/release_optimized/$exe" Game.cs
