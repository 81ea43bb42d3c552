#!/usr/bin/env bash
# Instala (se faltar) e inicia o MariaDB local, cria a base `ixteren` e o usuário `ixteren`/`ixteren`
# e carrega todos os db/*.sql em ordem lexical. Pode ser executado de novo (idempotente); roda como root.
# Pasta que o servidor pode ler (secure_file_priv, usada por LOAD_FILE): /var/lib/ixteren/arquivos
set -euo pipefail

PASTA_ARQUIVOS=/var/lib/ixteren/arquivos
CONF=/etc/mysql/mariadb.conf.d/99-ixteren.cnf
DIR_SQL="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export PATH="$PATH:/usr/sbin:/sbin"

# (a) servidor
if ! command -v mariadbd >/dev/null && ! command -v mysqld >/dev/null; then
    echo "== instalando mariadb-server"
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

# (b) pasta de arquivos legível pelo servidor
mkdir -p "$PASTA_ARQUIVOS"
chown mysql:mysql "$PASTA_ARQUIVOS"
chmod 0775 "$PASTA_ARQUIVOS"
mkdir -p "$(dirname "$CONF")"
printf '[mysqld]\nsecure_file_priv = %s\n' "$PASTA_ARQUIVOS" > "$CONF"

responde() { mariadb-admin ping --silent >/dev/null 2>&1; }

aguardar() {
    for _ in $(seq 1 60); do
        responde && return 0
        sleep 1
    done
    echo "o servidor MariaDB não respondeu" >&2
    return 1
}

iniciar() {
    echo "== iniciando o MariaDB"
    if ! service mariadb start >/dev/null 2>&1; then
        mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
        (mysqld_safe >/dev/null 2>&1 &)
    fi
    aguardar
}

# (c) inicia, ou reinicia se o secure_file_priv em uso não for o da pasta
if ! responde; then
    iniciar
elif [ "$(mariadb -N -B -e 'SELECT @@secure_file_priv')" != "$PASTA_ARQUIVOS/" ]; then
    echo "== reiniciando o MariaDB (secure_file_priv)"
    service mariadb stop >/dev/null 2>&1 || mariadb-admin shutdown
    for _ in $(seq 1 30); do responde || break; sleep 1; done
    iniciar
fi

# (d) base e usuário
echo "== base ixteren e usuário ixteren"
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS ixteren;
CREATE USER IF NOT EXISTS 'ixteren'@'localhost' IDENTIFIED BY 'ixteren';
CREATE USER IF NOT EXISTS 'ixteren'@'127.0.0.1' IDENTIFIED BY 'ixteren';
ALTER USER 'ixteren'@'localhost' IDENTIFIED BY 'ixteren';
ALTER USER 'ixteren'@'127.0.0.1' IDENTIFIED BY 'ixteren';
GRANT ALL ON ixteren.* TO 'ixteren'@'localhost', 'ixteren'@'127.0.0.1';
GRANT FILE ON *.* TO 'ixteren'@'localhost', 'ixteren'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL

# (e) scripts
shopt -s nullglob
for arquivo in "$DIR_SQL"/*.sql; do
    echo "== carregando $(basename "$arquivo")"
    mariadb ixteren < "$arquivo"
done
echo "== MariaDB pronto (base ixteren)"
