#!/bin/sh
# Builds and starts ML-Setup against MariaDB (under xvfb-run where there is no display).
set -e
cd "$(dirname "$0")/.."
dotnet build 011_MLSetup/ML-Setup.csproj -nologo -v q
./scripts/datenbank.sh 011_MLSetup/bin/Debug/net48
cd 011_MLSetup/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono ML-Setup.exe; else exec xvfb-run -a mono ML-Setup.exe; fi
