#!/usr/bin/env bash
# Builds the solution, then runs the tests of each part in a test host of its own: the client keeps its
# configuration, audit system and forms in statics, which one part's tests set up and the next part's change.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Security.sln
for part in InstallerTools P001 P002 P003 P005 P006 P007 P008 P009 P010 P011; do
  echo "== tests of $part"
  timeout 900 dotnet test tests/TeltaNia.Tests.csproj --no-build --filter "FullyQualifiedName~TeltaNia.Tests.$part."
done
