#!/bin/sh
# Builds everything and runs all tests (MariaDB and the PDF printer are started first).
set -e
cd "$(dirname "$0")"
dotnet build tests/GalleLin.Tests.csproj -nologo -v q
./scripts/mariadb.sh
./scripts/drucker.sh
# under the regional settings of the program's start (scripts/gallelin.sh)
export LANG=de_DE.UTF-8
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
	tests/bin/Debug/net48/GalleLin.Tests.dll -parallel none -noshadow -noappdomain "$@"
