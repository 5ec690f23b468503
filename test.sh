#!/usr/bin/env bash
# Builds everything and runs the tests under Mono, in a virtual X display (the windows need one).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build SelsaRen.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
xvfb-run -a mono "$runner" bin/SelsaRen.Tests.dll -noshadow -xml bin/test-results.xml -parallel none || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("bin/test-results.xml").getroot().find("assembly")
t, f, e, s = (int(a.get(k, 0)) for k in ("total", "failed", "errors", "skipped"))
print(f"{t - f - e - s} passed, {f + e} failed, {s} skipped")
PY
exit $status
