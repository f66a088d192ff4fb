#!/usr/bin/env bash
# Builds every project of the solution, then runs every test assembly under Mono (windows under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build All.sln -nologo -v minimal -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
# Each test assembly runs in its runner process's own app domain (-noappdomain): under Mono, unloading a test
# app domain can abort its timer thread mid-sort (the WCF tests' timers), and the runner then never exits. It is
# copied beside the tests so that the process's base folder is still the tests' folder, where their files stand.
# Tests run one at a time (-parallel none): Mono's GDI+ is not thread-safe, and forms built at once by two test
# classes on two threads can crash the process.
cp "$packages/xunit.runner.console/2.9.3/tools/net48/"xunit.* tests/bin/
runner=tests/bin/xunit.console.exe
rm -f tests/bin/*.results.xml
# One Mono process a test assembly (Mono aborts on some assemblies when several share one runner process), all
# under one X server: an X server started for each assembly can lose its display number to another one starting.
# The run is judged by the results each assembly writes: a process still there after its time is ended, and counts
# as failed if it wrote none.
export runner
# The forms were laid out in "Microsoft Sans Serif": served by its metric twin, they are not rescaled (resources/fonts.conf).
export FONTCONFIG_FILE="$PWD/resources/fonts.conf"
xvfb-run -a bash -c '
for t in tests/bin/*.Tests.dll; do
  MONO_IOMAP=all timeout -k 10 600 mono "$runner" "$t" -noshadow -noappdomain -parallel none -xml "${t%.dll}.results.xml" || true
done'
python3 - <<'PY'
import glob, sys, xml.etree.ElementTree as ET
dlls = sorted(glob.glob('tests/bin/*.Tests.dll'))
missing = [d for d in dlls if not glob.glob(d[:-4] + '.results.xml')]
r = [a for f in glob.glob('tests/bin/*.results.xml') for a in ET.parse(f).getroot().findall('assembly')]
t = lambda k: sum(int(a.get(k, 0)) for a in r)
for d in missing:
    print(f"{d}: no results (the runner did not finish)")
for a in r:
    for c in a.iter('test'):
        if c.get('result') == 'Fail':
            print(f"failed: {c.get('name')}: {(c.findtext('failure/message') or '').strip()[:300]}")
failed = t('failed') + t('errors') + len(missing)
print(f"{t('passed')} passed, {failed} failed, {t('skipped')} skipped")
sys.exit(1 if failed else 0)
PY
