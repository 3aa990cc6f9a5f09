#!/usr/bin/env bash
# Starts the program: MariaDB with the schema and the sample configuration (db/sample.sql), the
# device stand-in the sample names, then AreaService in the foreground (Enter or Ctrl-C stops it).
set -uo pipefail
cd "$(dirname "$0")/.."
command -v mono >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null; }
dotnet build LanveNo.sln -nologo -v quiet -clp:ErrorsOnly || exit 1

source tools/db.sh
db_start && db_load db/LanveNo_System.sql db/sample.sql || exit 1
export MONO_IOMAP=all
mono stubs/ModbusDevice/bin/Debug/net48/ModbusDevice.exe --tcp-listen 15020 &
DEVICE=$!
trap 'kill $DEVICE 2>/dev/null; db_stop' EXIT

cd 027_LanveNoAreaService/src/bin/Debug/net48 && mono AreaService.exe
