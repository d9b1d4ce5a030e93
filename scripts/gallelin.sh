#!/bin/sh
# Builds and starts the main program GalleLin against MariaDB (under xvfb-run where there is no display).
set -e
cd "$(dirname "$0")/.."
dotnet build 016_GalleLin/GalleLin.csproj -nologo -v q
./scripts/datenbank.sh 016_GalleLin/bin/Debug/net48
./scripts/drucker.sh
# GalleLin runs under German regional settings, as on its users' Windows (dates and numbers as German text)
export LANG=de_DE.UTF-8
cd 016_GalleLin/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono GalleLin.exe; else exec xvfb-run -a mono GalleLin.exe; fi
