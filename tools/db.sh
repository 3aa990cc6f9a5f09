#!/usr/bin/env bash
# A private MariaDB (SQL Server's stand-in) on 127.0.0.1, in its own data folder, started and stopped
# by the scripts, never through systemd. Source it, then: db_start; db_load FILE...; db_stop.
DB_PORT=${DB_PORT:-13306}
DB_DIR=${DB_DIR:-${TMPDIR:-/tmp}/lanveno-mariadb-$DB_PORT}
DB_NAME=LanveNo_System

db_sql() {
  mariadb --no-defaults --protocol=socket --socket="$DB_DIR/mysqld.sock" -uroot "$@"
}

db_start() {
  if ! command -v mariadbd >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null || return 1
  fi
  db_stop
  rm -rf "$DB_DIR" && mkdir -p "$DB_DIR"
  mariadb-install-db --no-defaults --user=root --datadir="$DB_DIR/data" --auth-root-authentication-method=normal >"$DB_DIR/install.log" 2>&1 || return 1
  mariadbd --no-defaults --user=root --datadir="$DB_DIR/data" --socket="$DB_DIR/mysqld.sock" --pid-file="$DB_DIR/mysqld.pid" \
    --port="$DB_PORT" --bind-address=127.0.0.1 --sql-mode=MSSQL --character-set-server=utf8mb4 \
    --log-error="$DB_DIR/error.log" &
  for _ in $(seq 60); do
    db_sql -e "select 1" >/dev/null 2>&1 && break
    sleep 0.5
  done
  db_sql <<SQL || return 1
CREATE DATABASE $DB_NAME CHARACTER SET utf8mb4;
CREATE USER 'lanveno'@'127.0.0.1' IDENTIFIED BY 'lanveno';
CREATE USER 'lanveno'@'localhost' IDENTIFIED BY 'lanveno';
GRANT ALL ON $DB_NAME.* TO 'lanveno'@'127.0.0.1';
GRANT ALL ON $DB_NAME.* TO 'lanveno'@'localhost';
SQL
}

db_load() {
  local f
  for f in "$@"; do db_sql "$DB_NAME" < "$f" || return 1; done
}

db_stop() {
  if [ -f "$DB_DIR/mysqld.pid" ]; then
    kill "$(cat "$DB_DIR/mysqld.pid")" 2>/dev/null
    for _ in $(seq 40); do [ -f "$DB_DIR/mysqld.pid" ] || break; sleep 0.25; done
  fi
}
