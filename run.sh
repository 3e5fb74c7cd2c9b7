#!/usr/bin/env bash
# ./run.sh test：建库（如未建）并构建、运行测试
# ./run.sh start：建库（如未建），构建并在 http://127.0.0.1:8080/ 启动站点（fastcgi-mono-server4 + nginx）
set -euo pipefail
cd "$(dirname "$0")"

database() {
    pg_ctlcluster 15 main start 2>/dev/null || true
    local sql="runuser -u postgres -- psql -qtA -c"
    [ "$($sql "select 1 from pg_roles where rolname = 'org'")" = 1 ] || $sql "create role org login password 'org'"
    if [ "$($sql "select 1 from pg_database where datname = 'org'")" != 1 ]; then
        $sql "create database org owner org"
        PGPASSWORD=org psql -q -h 127.0.0.1 -U org -d org -v ON_ERROR_STOP=1 -f Org/org.sql
    fi
}

case "${1:-}" in
    test)
        database
        dotnet test tests
        ;;
    start)
        database
        dotnet build src -v q
        pkill -f 'fastcgi-mono-server4.*tcp:127.0.0.1:9000' || true
        [ -f /tmp/org-nginx.pid ] && nginx -s stop -c /tmp/org-nginx.conf 2>/dev/null || true
        nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > /tmp/org-fastcgi.log 2>&1 &
        cat > /tmp/org-nginx.conf <<CONF
pid /tmp/org-nginx.pid;
error_log /tmp/org-nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
        nginx -c /tmp/org-nginx.conf
        echo "Site: http://127.0.0.1:8080/TestData.aspx  SOAP: http://127.0.0.1:8080/Service.asmx  RPC: http://127.0.0.1:8080/Web.asmx"
        ;;
    *)
        echo "usage: ./run.sh test|start" >&2
        exit 2
        ;;
esac
