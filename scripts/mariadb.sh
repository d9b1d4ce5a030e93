#!/bin/sh
# Starts MariaDB, the stand-in for SQL Server, on 127.0.0.1 in its own data folder.
# Port: GALLELIN_DB_PORT (default 3316); data folder: GALLELIN_DB_DIR (default .mariadb in the checkout).
set -e
cd "$(dirname "$0")/.."
PORT=${GALLELIN_DB_PORT:-3316}
DIR=${GALLELIN_DB_DIR:-$PWD/.mariadb}
SOCK=$DIR/mariadb.sock
if mariadb -uroot -h127.0.0.1 -P"$PORT" -e "select 1" >/dev/null 2>&1; then exit 0; fi
if [ ! -d "$DIR/data/mysql" ]; then
	mkdir -p "$DIR/data"
	mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DIR/data" --auth-root-authentication-method=normal >"$DIR/install.log" 2>&1
fi
mariadbd --no-defaults --user="$(id -un)" --datadir="$DIR/data" --socket="$SOCK" --pid-file="$DIR/mariadb.pid" \
	--bind-address=127.0.0.1 --port="$PORT" --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
	--lower-case-table-names=1 --log-error="$DIR/error.log" &
for i in $(seq 1 60); do
	mariadb -uroot -h127.0.0.1 -P"$PORT" -e "select 1" >/dev/null 2>&1 && exit 0
	sleep 1
done
echo "MariaDB did not start, see $DIR/error.log" >&2
exit 1
