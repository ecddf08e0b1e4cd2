#!/usr/bin/env bash
# STAND-IN for the application's SQL Server, which cannot run here: a private MariaDB server on
# 127.0.0.1:3306 (not the system service), with database QuanLyKho recreated from db/schema.sql.
# Installs mariadb-server from Debian's packages when it is missing; a second run reuses the server.
# Collation utf8mb4_uca1400_as_ci ignores case but tells accents apart, as SQL Server's CI_AS collations do.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
data=${QUANLYKHO_DATADIR:-/tmp/quanlykho-mariadb}
sock=$data/mariadb.sock
sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo

if ! command -v mariadbd >/dev/null && [ ! -x /usr/sbin/mariadbd ]; then
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q --no-install-recommends mariadb-server
fi
PATH=$PATH:/usr/sbin

if ! mariadb-admin --socket="$sock" -u root ping >/dev/null 2>&1; then
  if [ ! -d "$data/mysql" ]; then
    rm -rf "$data" && mkdir -p "$data"
    mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$data" --auth-root-authentication-method=normal \
      >"$data/install.log" 2>&1 || { cat "$data/install.log"; exit 1; }
  fi
  nohup mariadbd --no-defaults --user="$(id -un)" --datadir="$data" --socket="$sock" \
    --bind-address=127.0.0.1 --port=3306 --pid-file="$data/mariadb.pid" \
    --log-error="$data/error.log" --character-set-server=utf8mb4 \
    --collation-server=utf8mb4_uca1400_as_ci >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --socket="$sock" -u root ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

mariadb --socket="$sock" -u root <<SQL
CREATE USER IF NOT EXISTS 'root'@'127.0.0.1';
GRANT ALL PRIVILEGES ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION;
DROP DATABASE IF EXISTS QuanLyKho;
CREATE DATABASE QuanLyKho CHARACTER SET utf8mb4 COLLATE utf8mb4_uca1400_as_ci;
SQL
mariadb --socket="$sock" -u root QuanLyKho <"$top/db/schema.sql"
echo "QuanLyKho is ready on 127.0.0.1:3306"
