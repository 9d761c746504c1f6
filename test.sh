#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono (see README).
set -o pipefail
cd "$(dirname "$0")"
dotnet build QuariNex.sln -nologo -v q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
mono "$runner" tests/QuariNex.Tests/bin/Debug/net48/QuariNex.Tests.dll -noshadow -parallel none | tee /tmp/quarinex-tests.log
rc=$?
awk '/^=== TEST EXECUTION SUMMARY ===/{s=1} s && /Total:/{for(i=1;i<=NF;i++){if($i=="Failed:")f+=$(i+1)+0; if($i=="Total:")t+=$(i+1)+0; if($i=="Skipped:")k+=$(i+1)+0}} END{printf "%d passed, %d failed\n", t-f-k, f}' /tmp/quarinex-tests.log
exit $rc
