#!/usr/bin/env bash
# Builds both parts and the stand-ins into the install layout of ../shared/PLAN.md (default out/),
# then runs all tests under Xvfb:   bash build.sh [OUT] [--no-tests]
set -euo pipefail
cd "$(dirname "$0")"
OUT=$(realpath -m "${1:-out}")
export MONO_IOMAP=all
build() { dotnet build "$1" -c Release -nologo -v q "${@:2}"; }

rm -rf "$OUT"
build MetaCleanForOutlook/MetaCleanForOutlook.csproj -o "$OUT/addin"
build SendFileWebService/SendFileWebService.csproj -o "$OUT/resources/extra"
build stubs/MetaCleanMail/MetaCleanMail.csproj -o "$OUT"
build stubs/Dashboard/Dashboard.csproj -o "$OUT/dashboard"
build stubs/Outlook/OutlookHost/OutlookHost.csproj
mkdir -p "$OUT/host" "$OUT/logFiles" "$OUT/MetaCleanSendLogFiles" "$OUT/bin"
cp stubs/IExplore.exe "$OUT/bin/"
cp stubs/Outlook/OutlookHost/bin/Release/net48/OutlookHost.exe* "$OUT/host/"
cp -r stubs/Dashboard/data "$OUT/dashboard/"
cp -r MetaCleanForOutlook/install/. "$OUT/"
echo "Installed into $OUT"
[ "${2:-}" = "--no-tests" ] && exit 0
TEST_ARGS=("${@:2}")

# Tests: the helper's (002) and the add-in's, on the install just built. Mono keeps the current
# user's registry (the licence trial) under $HOME/.mono/registry, so the tests get a HOME of their own.
build tests/MetaCleanHelper.Tests/MetaCleanHelper.Tests.csproj
build tests/AddIn.Tests/AddIn.Tests.csproj
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export METACLEAN_ROOT="$OUT" PATH="$OUT/bin:$PATH" HOME=$(mktemp -d)
xvfb-run -a mono "$runner" tests/MetaCleanHelper.Tests/bin/Release/net48/MetaCleanHelper.Tests.dll tests/AddIn.Tests/bin/Release/net48/AddIn.Tests.dll -noshadow -parallel none "${TEST_ARGS[@]}"
