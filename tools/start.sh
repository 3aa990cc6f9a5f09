#!/usr/bin/env bash
# Starts the program: MariaDB with the schema and the sample configuration (db/sample.sql), the
# device stand-in the sample names, then AreaService in the foreground (Enter or Ctrl-C stops it).
set -uo pipefail
cd "$(dirname "$0")/.."
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
[ ${#need[@]} -eq 0 ] || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null; } || exit 1
dotnet build LanveNo.sln -nologo -v quiet -clp:ErrorsOnly -nodeReuse:false || exit 1

source tools/db.sh
db_start && db_load db/LanveNo_System.sql db/sample.sql || exit 1
# the serial link: a pty pair (db/sample.sql names its io end); the shim lets Mono's SerialPort open a pty
gcc -shared -fPIC -O2 -o stubs/SerialPty/libptyioctl.so stubs/SerialPty/ptyioctl.c -ldl || exit 1
mkdir -p /tmp/lanveno-tty
socat pty,rawer,link=/tmp/lanveno-tty/io pty,rawer,link=/tmp/lanveno-tty/device &
SOCAT=$!
sleep 1
export MONO_IOMAP=all
mono stubs/ModbusDevice/bin/Debug/net48/ModbusDevice.exe --tcp-listen 15020 --tcp-connect 15021 --udp 15022 --serial /tmp/lanveno-tty/device &
DEVICE=$!
trap 'kill $DEVICE $SOCAT 2>/dev/null; db_stop' EXIT
export LD_PRELOAD=$(pwd)/stubs/SerialPty/libptyioctl.so

cd 027_LanveNoAreaService/src/bin/Debug/net48 && mono AreaService.exe
