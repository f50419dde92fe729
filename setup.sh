#!/bin/bash
# Prepara a máquina (como root): instala o Mono e o MariaDB, inicia o banco, cria o banco e o usuário e carrega o schema
set -e
cd "$(dirname "$0")"

if ! dpkg -s mono-devel mariadb-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server
fi

mysqladmin ping >/dev/null 2>&1 || service mariadb start

mysql -e "CREATE DATABASE IF NOT EXISTS torrinia CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'torrinia'@'localhost' IDENTIFIED BY 'torrinia';
    CREATE USER IF NOT EXISTS 'torrinia'@'127.0.0.1' IDENTIFIED BY 'torrinia';
    GRANT ALL ON torrinia.* TO 'torrinia'@'localhost';
    GRANT ALL ON torrinia.* TO 'torrinia'@'127.0.0.1';"
mysql torrinia < src/DataBase/Torrinia.sql
