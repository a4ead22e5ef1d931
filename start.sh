#!/usr/bin/env bash
# Starts the tool against the stand-ins in stubs/ on the current DISPLAY: builds the program and
# the stand-ins, points the registry value that Program.Init reads at stubs/install (or, with
# --not-installed, removes it), gives the display stand-in its modes and runs the program.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
bash stubs/build.sh src/bin/Debug/net48
key=$(grep -oP '"HKEY_CURRENT_USER\\\\\K[^"]*' src/Program.cs)
if [ "$1" = --not-installed ]; then
  csharp -e "Microsoft.Win32.Registry.CurrentUser.CreateSubKey(\"$key\").DeleteValue(\"target_folder\", false);"
else
  csharp -e "Microsoft.Win32.Registry.CurrentUser.CreateSubKey(\"$key\").SetValue(\"target_folder\", \"$PWD/stubs/install\");"
fi
export DALNOVIO_DISPLAY_MODES="${DALNOVIO_DISPLAY_MODES:-1280x1024 800x600 1920x1080 1024x768 1600x900}"
cd src/bin/Debug/net48 && exec mono DalnoVio.exe
