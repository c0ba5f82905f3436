#!/usr/bin/env bash
# Servidores de arquivos e de e-mail dos serviços, com pacotes do Debian (como root; instala os que faltarem):
#   SFTP: OpenSSH na porta 2222; FTP e FTPS explícito: vsftpd na porta 2121 (passivo nas portas 40000-40100);
#   SMTP: Postfix na porta 2525, que entrega toda mensagem, para qualquer destinatário, na caixa /home/edi/Maildir;
#   X: Xvfb na tela :99 (o TemplateHTML do MelbeLixAutomatico lê o texto RTF do e-mail num RichTextBox, que no Mono exige X).
# Todos em 127.0.0.1, com o usuário edi (senha edi), pasta /home/edi. Rodar de novo reinicia os servidores.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive

faltam=()
for pacote in openssh-server vsftpd postfix xvfb; do
  dpkg -s "$pacote" >/dev/null 2>&1 || faltam+=("$pacote")
done
if [ ${#faltam[@]} -gt 0 ]; then
  echo "postfix postfix/main_mailer_type select Local only" | debconf-set-selections
  echo "postfix postfix/mailname string localhost" | debconf-set-selections
  apt-get update -q
  apt-get install -y -q "${faltam[@]}"
fi

id edi >/dev/null 2>&1 || useradd -m -s /bin/bash edi
echo 'edi:edi' | chpasswd

# SFTP
mkdir -p /run/sshd
ssh-keygen -A >/dev/null
cat > /etc/ssh/sshd_edi_config <<CONF
Port 2222
ListenAddress 127.0.0.1
PidFile /run/sshd_edi.pid
UsePAM no
PasswordAuthentication yes
AllowUsers edi
Subsystem sftp internal-sftp
CONF
if [ -f /run/sshd_edi.pid ]; then kill "$(cat /run/sshd_edi.pid)" 2>/dev/null || true; sleep 1; fi
/usr/sbin/sshd -f /etc/ssh/sshd_edi_config

# FTP e FTPS (certificado autoassinado de 127.0.0.1, posto entre os confiáveis do sistema e do Mono: o FTPS valida o servidor)
if [ ! -f /usr/local/share/ca-certificates/edi-ftps.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" -addext "subjectAltName=IP:127.0.0.1" \
    -keyout /etc/ssl/private/edi-ftps.key -out /usr/local/share/ca-certificates/edi-ftps.crt 2>/dev/null
  update-ca-certificates >/dev/null
fi
mkdir -p /var/run/vsftpd/empty
cat > /etc/vsftpd_edi.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
check_shell=NO
pam_service_name=vsftpd
seccomp_sandbox=NO
secure_chroot_dir=/var/run/vsftpd/empty
pasv_enable=YES
pasv_min_port=40000
pasv_max_port=40100
ssl_enable=YES
require_ssl_reuse=NO
strict_ssl_read_eof=NO
force_local_logins_ssl=NO
force_local_data_ssl=NO
rsa_cert_file=/usr/local/share/ca-certificates/edi-ftps.crt
rsa_private_key_file=/etc/ssl/private/edi-ftps.key
CONF
pid=$(pgrep -f "^/usr/sbin/vsftpd /etc/vsftpd_edi.conf" || true)
if [ -n "$pid" ]; then kill $pid; sleep 1; fi
/usr/sbin/vsftpd /etc/vsftpd_edi.conf

# SMTP
echo '/.*/ edi@localhost' > /etc/postfix/virtual_edi
postconf -e "myhostname = localhost" "mydestination = localhost" "inet_interfaces = loopback-only" "relayhost =" \
  "home_mailbox = Maildir/" "virtual_alias_maps = regexp:/etc/postfix/virtual_edi" "smtputf8_enable = no"
postconf -M "2525/inet=2525 inet n - n - - smtpd"
newaliases
postfix status >/dev/null 2>&1 && postfix reload || postfix start

# X virtual (tela :99)
pid=$(pgrep -f "^Xvfb :99" || true)
if [ -n "$pid" ]; then kill $pid; sleep 1; fi
Xvfb :99 -nolisten tcp >/dev/null 2>&1 &
