#!/usr/bin/env bash
# Builds every project of the solution, then runs every test assembly under Mono (windows under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build All.sln -nologo -v minimal -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f tests/bin/*.results.xml
# One Mono process a test assembly (Mono aborts on some assemblies when several share one runner process), all
# under one X server: an X server started for each assembly can lose its display number to another one starting.
# The run is judged by the results each assembly writes: Mono can hang or abort while a process shuts down after
# its results are written, so a process still there after its time is ended, and counts only if it wrote none.
export runner
# The forms were laid out in "Microsoft Sans Serif": served by its metric twin, they are not rescaled (resources/fonts.conf).
export FONTCONFIG_FILE="$PWD/resources/fonts.conf"
xvfb-run -a bash -c '
for t in tests/bin/*.Tests.dll; do
  MONO_IOMAP=all timeout -k 10 600 mono "$runner" "$t" -noshadow -xml "${t%.dll}.results.xml" || true
done'
python3 - <<'PY'
import glob, sys, xml.etree.ElementTree as ET
dlls = sorted(glob.glob('tests/bin/*.Tests.dll'))
missing = [d for d in dlls if not glob.glob(d[:-4] + '.results.xml')]
r = [a for f in glob.glob('tests/bin/*.results.xml') for a in ET.parse(f).getroot().findall('assembly')]
t = lambda k: sum(int(a.get(k, 0)) for a in r)
for d in missing:
    print(f"{d}: no results (the runner did not finish)")
failed = t('failed') + t('errors') + len(missing)
print(f"{t('passed')} passed, {failed} failed, {t('skipped')} skipped")
sys.exit(1 if failed else 0)
PY
