#!/usr/bin/env bash
# Builds the site, creates its database from App_Data/schema.sql where it is missing, and serves the
# mass report page through fastcgi-mono-server4 behind nginx, both on 127.0.0.1, until stopped.
# Settings: MASSREPORT_SITE, the site folder (default src/); MASSREPORT_PORT, nginx's port (default
# 8080; the FastCGI server takes the port after it).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${MASSREPORT_SITE:-$root/src}" && pwd)
port=${MASSREPORT_PORT:-8080}
fastcgi_port=$((port + 1))

dotnet build "$root/src/MassReport.csproj" -nologo -v quiet
if [ ! -f "$site/App_Data/massreport.db" ]; then
  mono "$site/bin/sqlcmd.exe" -d "$site/App_Data/massreport.db" -i "$site/App_Data/schema.sql"
fi

run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    location / {
      root $site;
      fastcgi_pass 127.0.0.1:$fastcgi_port;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:$fastcgi_port &
nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" &
# Ready once nginx answers with the FastCGI server behind it (502 until that listens).
until (exec 3<>/dev/tcp/127.0.0.1/$port && printf 'HEAD / HTTP/1.0\r\n\r\n' >&3 && read -r status <&3 && [[ $status != *502* ]]) 2>/dev/null; do
  sleep 0.2
done
echo "http://127.0.0.1:$port/MasterForms/MassReport.aspx?CustID=&CustNm=&SampleNo=&Status=All&FromDate=&ToDate="
wait
