#!/usr/bin/env bash
# Builds LanveNo.sln, starts a private MariaDB with the schema (tools/db.sh) and runs every test
# assembly under Mono; ends with "N passed, N failed". On a fresh Debian machine it first installs
# what is missing.
set -uo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v python3 >/dev/null || need+=(python3)
command -v mariadbd >/dev/null || need+=(mariadb-server)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
command -v 7z >/dev/null || need+=(p7zip-full)
command -v Xvfb >/dev/null || need+=(xvfb)
command -v ip >/dev/null || need+=(iproute2)
if [ ${#need[@]} -gt 0 ]; then
  echo "installing: ${need[*]}"
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi

dotnet build LanveNo.sln -nologo -v quiet -clp:ErrorsOnly -nodeReuse:false || { echo "0 passed, 1 failed"; exit 1; }

source tools/db.sh
trap db_stop EXIT
db_start && db_load db/LanveNo_System.sql || { echo "0 passed, 1 failed"; exit 1; }

# serial links run on pty pairs made by socat; the shim lets Mono's SerialPort open a pty
gcc -shared -fPIC -O2 -o stubs/SerialPty/libptyioctl.so stubs/SerialPty/ptyioctl.c -ldl || exit 1
export LD_PRELOAD=$ROOT/stubs/SerialPty/libptyioctl.so
export MONO_IOMAP=all
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
OUT=$(mktemp -d)
status=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  run="timeout 1200 mono $RUNNER $name.dll -noshadow -xml $OUT/$name.xml"
  if [[ $name == *WinForms* ]]; then
    # the WinForms programs: the camera viewer listens on the first IPv4 address: in a network namespace of its own with
    # only loopback up that is 127.0.0.1; it draws on an Xvfb display
    run="unshare -n bash -c 'ip link set lo up; Xvfb :93 -screen 0 1024x768x24 >/dev/null 2>&1 & sleep 1; DISPLAY=:93 $run; s=\$?; kill %1; exit \$s'"
  fi
  (cd "$(dirname "$dll")" && rm -rf Log && eval "$run") || status=1
done

python3 - "$OUT" "$status" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = skipped = 0
for f in glob.glob(sys.argv[1] + '/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed', 0)); failed += int(a.get('failed', 0)) + int(a.get('errors', 0))
        skipped += int(a.get('skipped', 0))
if sys.argv[2] != '0' and failed == 0:
    failed = 1
print('%d passed, %d failed' % (passed, failed) + (', %d skipped' % skipped if skipped else ''))
sys.exit(1 if failed else 0)
PY
