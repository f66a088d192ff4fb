#!/usr/bin/env bash
# Builds every project of the solution, then runs every test assembly under Mono (windows under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build All.sln -nologo -v minimal -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
rm -f tests/bin/*.results.xml
# One Mono process a test assembly (Mono aborts on some assemblies when several share one runner process), all
# under one X server: an X server started for each assembly can lose its display number to another one starting.
export runner
xvfb-run -a bash -c 'status=0
for t in tests/bin/*.Tests.dll; do
  MONO_IOMAP=all mono "$runner" "$t" -noshadow -xml "${t%.dll}.results.xml" || status=1
done
exit $status' || status=1
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
r = [a for f in glob.glob('tests/bin/*.results.xml') for a in ET.parse(f).getroot().findall('assembly')]
t = lambda k: sum(int(a.get(k, 0)) for a in r)
print(f"{t('passed')} passed, {t('failed') + t('errors')} failed, {t('skipped')} skipped")
PY
exit $status
