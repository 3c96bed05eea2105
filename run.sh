#!/bin/sh
# Serves the built site on http://127.0.0.1:PORT/ through fastcgi-mono-server4 behind nginx.
# Usage: ./run.sh [SITE_DIR (default src)] [PORT (default 8080; FastCGI takes PORT+1)]
site=$(cd "${1:-$(dirname "$0")/src}" && pwd)
port=${2:-8080}
run=$(mktemp -d) && chmod 755 "$run"
[ -f "$site/App_Data/jiazheng.db" ] || sqlite3 "$site/App_Data/jiazheng.db" < "$site/App_Data/jiazheng.sql"
mkdir -p "$site/jiazheng" "$site/zs"
sed -e "s|@run@|$run|g" -e "s|@site@|$site|g" -e "s|@port@|$port|g" -e "s|@fcgi@|$((port + 1))|g" "$(dirname "$0")/nginx.conf" > "$run/nginx.conf"
trap 'kill 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
echo "jiazheng on http://127.0.0.1:$port/"
wait
