#!/usr/bin/env bash
# Installs what the site needs, prepares PostgreSQL, builds, and serves the site at
# http://127.0.0.1:8080 (fastcgi-mono-server4 behind nginx). The servers' process ids are in .run/.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
missing=$(for p in mono-devel mono-fastcgi-server4 nginx-light libgdiplus postgresql; do
  dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

pg_lsclusters -h | grep -q online || pg_ctlcluster 15 main start
sql() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }
[ "$(sql "-c \"SELECT 1 FROM pg_roles WHERE rolname = 'weplatform'\"")" = 1 ] ||
  sql "-c \"CREATE ROLE weplatform LOGIN PASSWORD 'weplatform'\""
[ "$(sql "-c \"SELECT 1 FROM pg_database WHERE datname = 'weplatform'\"")" = 1 ] ||
  sql "-c \"CREATE DATABASE weplatform OWNER weplatform\""
PGPASSWORD=weplatform PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U weplatform -d weplatform -v ON_ERROR_STOP=1 -f schema.sql

dotnet build WePlatform.csproj -nologo -v q

mkdir -p .run
cat > .run/nginx.conf <<CONF
user root;
pid $ROOT/.run/nginx.pid;
error_log $ROOT/.run/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $ROOT/.run;
  server {
    listen 127.0.0.1:8080;
    root $ROOT;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:$ROOT/ /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
echo $! > .run/mono.pid
nginx -c "$ROOT/.run/nginx.conf" -p "$ROOT/.run"
for i in $(seq 120); do
  curl -sf -o /dev/null http://127.0.0.1:8080/Account/Login && break
  sleep 1
done
echo "Serving http://127.0.0.1:8080 (stop: kill \$(cat .run/mono.pid .run/nginx.pid))"
