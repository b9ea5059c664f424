// Lists, dialogs and lookups for every page. A list ([data-list]: the JSON list URL) holds a filter form
// (form.filter, whose XFilter fields are sent as X), a table, the columns to show (data-columns: property
// paths), row actions (data-actions: {"name": "modal URL"}, each opened with the row's id as Id; data-id:
// the id's path) and fixed query values (data-query). A [data-modal] element opens that modal page in a
// dialog; its form is posted with fetch, and a 204 closes it and reloads the list. An input with
// data-lookup (a JSON list URL) is filled from the shared lookup dialog.
(() => {
    const value = (row, path) => path.split('.').reduce((o, key) => o == null ? o : o[key], row);

    async function load(list) {
        const query = new URLSearchParams(list.dataset.query || '');
        for (const [name, text] of new FormData(list.querySelector('form.filter') || undefined)) {
            if (text !== '' && !name.startsWith('__')) query.append(name.replace('Filter', ''), text);
        }
        query.set('MaxResultCount', '1000');
        const data = await (await fetch(list.dataset.list + '?' + query)).json();
        const columns = list.dataset.columns.split(',');
        const actions = Object.entries(JSON.parse(list.dataset.actions || '{}'));
        const table = list.querySelector('table');
        table.innerHTML = '';
        const head = table.insertRow();
        for (const column of columns) head.appendChild(document.createElement('th')).textContent = column;
        for (const row of data.items) {
            const tr = table.insertRow();
            for (const column of columns) tr.insertCell().textContent = value(row, column) ?? '';
            const cell = tr.insertCell();
            for (const [name, url] of actions) {
                const button = cell.appendChild(document.createElement('button'));
                button.type = 'button';
                button.textContent = name;
                button.dataset.modal = url + (url.includes('?') ? '&' : '?') + 'Id=' + value(row, list.dataset.id || 'id');
            }
        }
    }

    async function open(url) {
        const dialog = document.body.appendChild(document.createElement('dialog'));
        dialog.innerHTML = await (await fetch(url)).text();
        for (const old of dialog.querySelectorAll('script')) {
            old.replaceWith(Object.assign(document.createElement('script'), { textContent: old.textContent }));
        }
        dialog.addEventListener('close', () => dialog.remove());
        dialog.showModal();
        return dialog;
    }

    async function openModal(url, list) {
        const dialog = await open(url);
        const form = dialog.querySelector('form');
        const error = dialog.appendChild(document.createElement('p'));
        error.className = 'error';
        form.addEventListener('submit', async event => {
            event.preventDefault();
            const response = await fetch(form.getAttribute('action') || url, { method: 'POST', body: new FormData(form) });
            if (response.status === 204) {
                dialog.close();
                if (list) load(list);
            } else {
                error.textContent = response.status + ': ' + await response.text();
            }
        });
        for (const field of dialog.querySelectorAll('input[data-lookup]')) {
            const shown = field.insertAdjacentElement('afterend', document.createElement('span'));
            shown.textContent = field.dataset.display || '';
            const pick = shown.insertAdjacentElement('afterend', document.createElement('button'));
            pick.type = 'button';
            pick.textContent = '…';
            pick.onclick = () => lookup(field, shown);
        }
    }

    async function lookup(field, shown) {
        const dialog = await open('/Shared/Select2?' + new URLSearchParams({ currentId: field.value, currentDisplayName: shown.textContent }));
        const filter = dialog.querySelector('input[type=search]');
        const list = dialog.querySelector('ul');
        const textPath = field.dataset.lookupText || 'displayName';
        async function search() {
            const query = new URLSearchParams({ MaxResultCount: '100' });
            if (filter.value) query.set(field.dataset.lookupFilter || 'Filter', filter.value);
            const data = await (await fetch(field.dataset.lookup + '?' + query)).json();
            list.innerHTML = '';
            for (const item of data.items) {
                const entry = list.appendChild(document.createElement('li'));
                entry.textContent = value(item, textPath);
                entry.onclick = () => {
                    field.value = item.id;
                    shown.textContent = entry.textContent;
                    dialog.close();
                };
            }
        }
        filter.oninput = search;
        search();
    }

    document.addEventListener('click', event => {
        const opener = event.target.closest('[data-modal]');
        if (opener) openModal(opener.dataset.modal, opener.closest('[data-list]'));
    });
    document.addEventListener('submit', event => {
        if (event.target.matches('form.filter')) {
            event.preventDefault();
            load(event.target.closest('[data-list]'));
        }
    });
    document.addEventListener('change', event => {
        const form = event.target.closest('form.filter');
        if (form) load(form.closest('[data-list]'));
    });
    document.querySelectorAll('[data-list]').forEach(load);
})();
